using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using Bralerio.Shared.VMGold.WM;
using Bralerio.AppServices.DataAccess.DAL.VMGold;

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

        /// <summary>
        /// Returns the data access of the report.
        /// </summary>
        public IProcessReportData GetWMOtherAssestsDAL(WMREOtherAssets report)
        {
            return new WMOtherAssetsReportDAL(dataLibrary, report);
        }
    }
}
