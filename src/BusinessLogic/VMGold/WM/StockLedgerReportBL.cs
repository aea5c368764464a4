/*
 * Serves the stock ledger report in two ways. ProcessData gets the ledger data-access object from
 * the other-assets factory and returns its DataSet unchanged as one table member named MainReport.
 * The details methods go through a separate factory for ledger detail data and return the raw
 * DataSet. Both paths use the DataLib given at construction and let exceptions from the data layer
 * reach the caller.
 */
using System.Data;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using Bralerio.Shared.VMGold.WM;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class StockLedgerReportBL
    {
        DataLib dataLibrary = null;

        public StockLedgerReportBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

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

        /// <summary>
        /// Returns the ledger details, as GetSTLedgerDetailsData does.
        /// </summary>
        public DataSet GetDetailsData(ProcessParameters parameters)
        {
            try
            {
                return GetSTLedgerDetailsData(parameters);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Asks the other-assets factory for the stock ledger data-access object; each call makes a
        /// new factory.
        /// </summary>
        private IProcessReportData CreateDALInstance()
        {
            IProcessReportData objReportDAL = null;
            WMOtherAssestsReportDALFactory objDALfactory = null;

            try
            {
                objDALfactory = new WMOtherAssestsReportDALFactory(dataLibrary);
                objReportDAL = objDALfactory.GetWMOtherAssestsDAL(WMREOtherAssets.StockLedger);
            }
            catch
            {
                throw;
            }
            return objReportDAL;
        }
        /// <summary>
        /// Uses NLDALFactory with the STLRDetails entry, not the other-assets factory that
        /// ProcessData uses, and passes the parameters through unchanged.
        /// </summary>
        public DataSet GetSTLedgerDetailsData(ProcessParameters parameters)
        {
            INLDAL objDAL = null;
            DataSet dsDEMaster = null;
            NLDALFactory objDALfactory = null;
            try
            {
                objDALfactory = new NLDALFactory(dataLibrary);
                objDAL = objDALfactory.GetOTDEMasterDAL(DALFactoryClassList.STLRDetails);
                dsDEMaster = objDAL.GetDetailsData(parameters);
                return dsDEMaster;
            }
            catch
            {
                throw;
            }



        }
    }
}
