using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.DAL.VMGold;
using Bralerio.Shared.VMGold.Common;

namespace Bralerio.AppServices.BusinessLogic.VMGold
{
    /// <summary>
    /// Serves the paged table views, each known by its view number, on the database of the
    /// connection setting.
    /// </summary>
    public class TableViewBL
    {
        /// <summary>
        /// Returns a page of the view, filtered and sorted as asked.
        /// </summary>
        public DataTable GetTablePageView(int viewID, ApplicationName applicationName, int currentPageIndex, int pageSize, DataTable filterCriteriaTable, string orderByColumn, string orderBy)
        {
            return new TableViewDAL(new DataLib()).GetTablePageView(viewID, currentPageIndex, pageSize, filterCriteriaTable, orderByColumn, orderBy);
        }
    }
}
