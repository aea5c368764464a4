using System;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DALFactory
{
    /// <summary>
    /// Gives the data access of the WM look-ups of each form.
    /// </summary>
    public static class WMLookUpDALFactory
    {
        public static IWMLookUpDAL GetDAL(TableSummaryViewFormType formType, DataLib dataLib)
        {
            throw new NotSupportedException("The data access of the WM look-ups of " + formType + " is not served yet.");
        }
    }
}
