using System;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM
{
    /// <summary>
    /// Gives the data access of the scheme rates.
    /// </summary>
    public class FISingleInvestmentDALFactory
    {
        private DataLib dataLibrary = null;

        public FISingleInvestmentDALFactory(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        public IFISingleInvestment GetfiSingleInvestmentDAL(DataLib dataLib)
        {
            throw new NotSupportedException("The data access of the scheme rates is not served yet.");
        }
    }
}
