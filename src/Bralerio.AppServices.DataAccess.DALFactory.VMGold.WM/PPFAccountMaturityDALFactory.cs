/*
 * Hands out the data access of the PPF account maturity report, a PPFReportDAL, which is the same
 * class PPFReportDALFactory returns for transactions.
 */
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DAL.VMGold;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM
{
    /// <summary>
    /// Gives the data access of the PPF account maturity report.
    /// </summary>
    public class PPFAccountMaturityDALFactory
    {
        private DataLib dataLibrary = null;

        public PPFAccountMaturityDALFactory(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// Each call builds a new PPFReportDAL on the DataLib passed in as the argument.
        /// </summary>
        public IPPFAccountMaturityReportDAL GetPPFAccountMaturityDetails(DataLib dataLib)
        {
            return new PPFReportDAL(dataLib);
        }
    }
}
