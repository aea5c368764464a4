/*
 * Hands out the data access of the scheme calculations: each call builds a new InvestmentSchemeDAL
 * over the data library the factory was made with.
 */
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.DAL.VMGold;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM.CommonLib;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM
{
    /// <summary>
    /// Gives the data access of the scheme calculations.
    /// </summary>
    public class CommonMethodsDALFactory
    {
        private DataLib dataLibrary = null;

        public CommonMethodsDALFactory(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// Nothing is cached, so each caller gets its own instance.
        /// </summary>
        public ICommonMethodsDAL GetCommonMethodsDAL()
        {
            return new InvestmentSchemeDAL(dataLibrary);
        }
    }
}
