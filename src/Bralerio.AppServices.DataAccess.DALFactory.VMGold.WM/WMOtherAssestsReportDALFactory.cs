using System;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using Bralerio.Shared.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM
{
    /// <summary>
    /// Gives the data access of each other-assets report.
    /// </summary>
    public class WMOtherAssestsReportDALFactory
    {
        private DataLib dataLibrary = null;

        public WMOtherAssestsReportDALFactory(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        public IProcessReportData GetWMOtherAssestsDAL(WMREOtherAssets report)
        {
            throw new NotSupportedException("The report " + report + " is not served yet.");
        }
    }
}
