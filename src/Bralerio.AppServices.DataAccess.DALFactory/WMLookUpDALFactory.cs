using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DAL.VMGold;

namespace Bralerio.AppServices.DataAccess.DALFactory
{
    /// <summary>
    /// Gives the data access of the WM look-ups of each form.
    /// </summary>
    public static class WMLookUpDALFactory
    {
        public static IWMLookUpDAL GetDAL(TableSummaryViewFormType formType, DataLib dataLib)
        {
            return new LookUpDAL(dataLib);
        }
    }
}
