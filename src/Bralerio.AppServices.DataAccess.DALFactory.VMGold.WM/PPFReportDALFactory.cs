using System;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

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

        public IPPFTransactionReportDAL GetPPFTransaction(DataLib dataLib)
        {
            throw new NotSupportedException("The data access of the PPF transaction report is not served yet.");
        }
    }
}
