/*
 * Builds the report member for the PPF challan report. ProcessData gets a data-access object for
 * the PPF_Challan_Reports entry through CreateDALInstance, runs its query with the caller's
 * parameters, and wraps the DataSet in one DataMember. Unlike the plain report classes, it sets
 * the report name and object type only when the first table holds rows.
 */
namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    #region using directives

    using Bralerio.Shared.Report;
    using Bralerio.Shared;
    using Bralerio.Shared.VMGold;
    using Bralerio.Shared.VMGold.WM;

    using Bralerio.AppServices.DataAccess.IDAL.VMGold;
    using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
    using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;
    using Bralerio.Shared.DataAccess;
    using Bralerio.AppServices.BusinessLogic.VMGold;

    #endregion
    #region PPFChallanReportBL

    /// <summary>
    /// business logic class for PPF Challan Reports.
    /// </summary>
    public class PPFChallanReportBL
    {
        // <summary>
        // Data library object.
        // </summary>
        DataLib dataLibrary = null;
        /// <summary>
        /// Constructor for class PPFChallanReportBL.
        /// To initialize data library objects.
        /// </summary>
        /// <param name="dataLib">
        /// A parameter of type <see cref="DataLib"/>
        /// </param>
        public PPFChallanReportBL(DataLib dataLib)
        {
            try
            {
                // This library is used by every later CreateDALInstance call.
                this.dataLibrary = dataLib;
            }
            catch
            {
                throw;
            }
        }
        #region ProcessData using ProcessParameters

        /// <summary>
        /// Method to process data based on Process parameters
        /// </summary>
        public DataMembers ProcessData(ProcessParameters parameters)
        {
            DataMembers members = null;
            DataMember member = null;
            IProcessReportData objDAL = null;
            System.Data.DataSet dataSet = null;

            try
            {
                members = new DataMembers();
                member = new DataMember();
                objDAL = CreateDALInstance();

              
                    dataSet = objDAL.ProcessReportData(parameters);
                // Only Tables[0] is checked, so the DataSet must be non-null and hold at least one
                // table, or this line throws. For example, a query returning 3 rows yields a
                // member named "MainReport" of type CommonReport.
                if (dataSet.Tables[0].Rows.Count != 0)
                {
                    member.DataSource = dataSet;
                    member.ReportName = "MainReport";
                    member.ReportObjectType = ReportObjectType.CommonReport;
                    members.Add(member);
                }
                else
                {
                    // With 0 rows the member is still added, with only its DataSource set. The
                    // collection therefore always holds one member, but its name and type stay as
                    // a new DataMember leaves them.
                    member.DataSource = dataSet;
                    members.Add(member);
                }
                return members;

            }
            catch
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Create DAL instance.
        /// </summary>
        /// <returns>
        /// An <see cref="IProcessReportData"/> instance.
        /// </returns>
        private IProcessReportData CreateDALInstance()
        {
            IProcessReportData objDAL = null;
            WMOtherAssestsReportDALFactory ppfChallanReportDALFactory = null;
            try
            {
                ppfChallanReportDALFactory = new WMOtherAssestsReportDALFactory(dataLibrary);
                // The PPF_Challan_Reports entry selects which query ProcessData runs.
                objDAL = ppfChallanReportDALFactory.GetWMOtherAssestsDAL(WMREOtherAssets.PPF_Challan_Reports);
            }
            catch
            {
                throw;
            }
            return objDAL;
        }
    }
    #endregion
}
