/*
 * Hands out the data access of the PPF transaction report, a PPFReportDAL, which also serves the
 * account maturity report.
 */
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DAL.VMGold;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM
{
    /// <summary>
    /// Gives the data access of the PPF transaction report.
    /// </summary>
    public class PPFReportDALFactory
    {
        private DataLib dataLibrary = null;

        public PPFReportDALFactory(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// Each call builds a new PPFReportDAL on the DataLib given as the argument.
        /// </summary>
        public IPPFTransactionReportDAL GetPPFTransaction(DataLib dataLib)
        {
            return new PPFReportDAL(dataLib);
        }
    }
}
