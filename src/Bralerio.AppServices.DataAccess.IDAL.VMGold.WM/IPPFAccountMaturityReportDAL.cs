using System.Data;
using Bralerio.Shared;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.WM
{
    /// <summary>
    /// The PPF accounts maturing in a date range.
    /// </summary>
    public interface IPPFAccountMaturityReportDAL
    {
        DataTable GetPPFAccountMaturityReportDetails(DBParameters parameters);

        DataTable GetPPFAccountMaturityDetails(DBParameters parameters);

        int GetPPFAccountMaturityRecordCount(DBParameters parameters);
    }
}
