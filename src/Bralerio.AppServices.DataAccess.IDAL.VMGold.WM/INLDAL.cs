using System.Data;
using Bralerio.Shared.Report;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.WM
{
    /// <summary>
    /// Portfolio and details data of a kind of holding.
    /// </summary>
    public interface INLDAL
    {
        DataTable GetPortfolioData(ProcessParameters parameters);

        DataSet GetDetailsData(ProcessParameters parameters);
    }
}
