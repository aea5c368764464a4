using System;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DALFactory
{
    /// <summary>
    /// Gives the data access of the table summary views of each form.
    /// </summary>
    public static class TableSummaryViewDALFactory
    {
        public static ITableSummaryViewDAL GetDAL(TableSummaryViewFormType formType, DataLib dataLib)
        {
            throw new NotSupportedException("The data access of the table summary views of " + formType + " is not served yet.");
        }
    }
}
