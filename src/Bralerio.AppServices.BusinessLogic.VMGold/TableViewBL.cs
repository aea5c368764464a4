using System;
using System.Data;
using Bralerio.Shared.VMGold.Common;

namespace Bralerio.AppServices.BusinessLogic.VMGold
{
    /// <summary>
    /// Serves the paged table views, each known by its view number.
    /// </summary>
    public class TableViewBL
    {
        /// <summary>
        /// Returns a page of the view, filtered and sorted as asked.
        /// </summary>
        public DataTable GetTablePageView(int viewID, ApplicationName applicationName, int currentPageIndex, int pageSize, DataTable filterCriteriaTable, string orderByColumn, string orderBy)
        {
            throw new NotSupportedException("The table view " + viewID + " is not served yet.");
        }
    }
}
