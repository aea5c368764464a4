/*
 * Hands out the data access of private-equity transactions, built on the DataLib given at
 * construction.
 */
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DAL.VMGold;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM
{
    /// <summary>
    /// Gives the data access of private-equity transactions.
    /// </summary>
    public class PrivateEquityTransactionDALFactory
    {
        private DataLib dataLibrary = null;

        public PrivateEquityTransactionDALFactory(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// Each call returns a new PrivateEquityTransactionDAL, whose interface saves and deletes
        /// master rows and detail rows in separate calls.
        /// </summary>
        public IPrivateEquityTransactionDAL GetMasterDetailDAL()
        {
            return new PrivateEquityTransactionDAL(dataLibrary);
        }
    }
}
