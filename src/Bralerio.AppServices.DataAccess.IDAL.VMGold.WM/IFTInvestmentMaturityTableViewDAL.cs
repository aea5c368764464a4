using System.Data;
using Bralerio.Shared;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.WM
{
    /// <summary>
    /// The paged view of maturing fixed-term deposits.
    /// </summary>
    public interface IFTInvestmentMaturityTableViewDAL
    {
        DataTable GetTableViewRecord(DBParameters parameters);

        DataTable GetTableViewPageData(DBParameters parameters);
    }
}
