/*
 * Builds the stock portfolio valuation report. The injected DataLib is used to get a data-access
 * object for that report from the other-assets factory. The caller's parameters go to that object
 * unchanged, and the returned DataSet becomes the single table member of the report.
 */
using System.Data;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using Bralerio.Shared.VMGold.WM;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class STPortfolioValuationBL
    {
        /// <summary>
        /// The data library given at construction. Each CreateDALInstance call passes it to a new
        /// factory.
        /// </summary>
        DataLib dataLibrary = null;

        public STPortfolioValuationBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        private IProcessReportData CreateDALInstance()
        {
            IProcessReportData objReportDAL = null;
            WMOtherAssestsReportDALFactory objDALfactory = null;

            try
            {
                objDALfactory = new WMOtherAssestsReportDALFactory(dataLibrary);
                objReportDAL = objDALfactory.GetWMOtherAssestsDAL(WMREOtherAssets.StockPortfolioValuation);
            }
            catch
            {
                throw;
            }
            return objReportDAL;
        }

        /// <summary>
        /// Returns one member named MainReport holding the DataSet as returned, with no filtering
        /// or reshaping here. Any exception from the data layer reaches the caller.
        /// </summary>
        public DataMembers ProcessData(ProcessParameters parameters)
        {
            DataMembers objDms = null;
            DataMember objDm = null;
            IProcessReportData objReportDAL = null;
            DataSet objDSReport = null;
            try
            {
                objDms = new DataMembers();
                objDm = new DataMember();
                objReportDAL = CreateDALInstance();
                objDSReport = objReportDAL.ProcessReportData(parameters);
                objDm.DataSource = objDSReport;
                objDm.ReportName = "MainReport";
                objDm.ReportObjectType = ReportObjectType.Table;
                objDms.Add(objDm);
                return objDms;
            }
            catch
            {
                throw;
            }
        
        }
    }
}
