using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DAL.VMGold;

namespace Bralerio.AppServices.DataAccess.DALFactory
{
    /// <summary>
    /// Gives the data access of the table summary views of each form.
    /// </summary>
    public static class TableSummaryViewDALFactory
    {
        public static ITableSummaryViewDAL GetDAL(TableSummaryViewFormType formType, DataLib dataLib)
        {
            return new TableSummaryViewDAL(dataLib);
        }
    }
}
