/*
 * PPF transaction report data fetched by DBParameters. PPFReportDALFactory returns PPFReportDAL
 * for it, the class that also serves the maturity report.
 */
using System.Data;
using Bralerio.Shared;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.WM
{
    /// <summary>
    /// The transactions of PPF accounts.
    /// </summary>
    public interface IPPFTransactionReportDAL
    {
        DataTable GetPPFTransaction(DBParameters parameters);

        DataTable GetPPFDetailTrans(DBParameters parameters);

        DataTable ProcessData(DBParameters parameters);
    }
}
