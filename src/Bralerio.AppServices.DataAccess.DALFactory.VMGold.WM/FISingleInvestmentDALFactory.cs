/*
 * Hands out the data access of the scheme rates, building a new InvestmentSchemeDAL on every call.
 */
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DAL.VMGold;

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

        /// <summary>
        /// The instance works over the data library passed to this call, not the one given to the
        /// constructor.
        /// </summary>
        public IFISingleInvestment GetfiSingleInvestmentDAL(DataLib dataLib)
        {
            return new InvestmentSchemeDAL(dataLib);
        }
    }
}
