using System.Data;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.WM
{
    /// <summary>
    /// The table summary view of a form.
    /// </summary>
    public interface ITableSummaryViewDAL
    {
        DataTable GetTableSummaryViewData(object parameter);
    }
}
