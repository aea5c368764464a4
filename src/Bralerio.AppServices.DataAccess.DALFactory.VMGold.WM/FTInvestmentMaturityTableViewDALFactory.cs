/*
 * Hands out the data access of the fixed-term maturity view: each call builds a new TableViewDAL,
 * which pages and counts the maturing deposits asked for.
 */
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DAL.VMGold;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM
{
    /// <summary>
    /// Gives the data access of the fixed-term maturity view.
    /// </summary>
    public class FTInvestmentMaturityTableViewDALFactory
    {
        private DataLib dataLibrary = null;

        public FTInvestmentMaturityTableViewDALFactory(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// The view runs over the data library passed to this call, not the constructor's.
        /// </summary>
        public IFTInvestmentMaturityTableViewDAL GetFTInvestmentMaturityTableViewDAL(DataLib dataLib)
        {
            return new TableViewDAL(dataLib);
        }
    }
}
