using System;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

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

        public IPPFAccountMaturityReportDAL GetPPFAccountMaturityDetails(DataLib dataLib)
        {
            throw new NotSupportedException("The data access of the PPF account maturity report is not served yet.");
        }
    }
}
