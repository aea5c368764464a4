/*
 * Handles master-detail records for investment schemes and a portfolio lookup. The four
 * master-detail methods each get a fresh data-access object from the OtherAssetsDALFactory entry
 * WMDEMasterDetail.OT_InvestmentScheme_LongNL. They pass their arguments and results through
 * unchanged. GetPortfolioData instead uses an NLDALFactory with the
 * DALFactoryClassList.PortfolioList entry, so it does not share the master-detail data-access
 * object. Exceptions from either path are rethrown unchanged.
 */
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;

using System.Data;
using System.Data.Common;
using Bralerio.Shared.VMGold.WM;
using Bralerio.Shared.Report;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class InvestmentSchemeBL
    {
        DataLib dataLibrary = null;

        public InvestmentSchemeBL(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }
        /// <summary>
        /// The delete result is the data-access object's own flag; that object also decides whether
        /// detail rows are removed along with the master.
        /// </summary>
        public bool DeleteMasterDetail(object primaryKey)
        {
            IDEMasterDetailDAL iDEMasterDetailDAL = null;
            try
            {
                iDEMasterDetailDAL = CreateDALInstance();
                return iDEMasterDetailDAL.DeleteMasterDetail(primaryKey);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the detail rows for the given master key as a DataSet, exactly as the
        /// data-access object builds them.
        /// </summary>
        public DataSet GetDetailData(object primaryKey)
        {
            IDEMasterDetailDAL iDEMasterDetailDAL = null;
            try
            {
                iDEMasterDetailDAL = CreateDALInstance();
                return iDEMasterDetailDAL.GetDetailData(primaryKey);
            }
            catch
            {
                throw;
            }
        }

        public DataRow GetMasterRow(object primaryKey)
        {
            IDEMasterDetailDAL iDEMasterDetailDAL = null;
            try
            {
                iDEMasterDetailDAL = CreateDALInstance();
                return iDEMasterDetailDAL.GetMasterRow(primaryKey);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The master row and the detail DataSet are passed together in one call, so the
        /// data-access object decides whether they are saved as a unit.
        /// </summary>
        public bool SaveMasterDetail(DataRow masterRow, DataSet detailData)
        {
            IDEMasterDetailDAL iDEMasterDetailDAL = null;
            try
            {
                iDEMasterDetailDAL = CreateDALInstance();
                return iDEMasterDetailDAL.SaveMasterDetail(masterRow, detailData);
            }
            catch
            {
                throw;
            }
        }

        public System.Data.DataTable GetPortfolioData(ProcessParameters parameters)
        {
            INLDAL iNLDAL = null;
            NLDALFactory nLDALFactory = null;
            try
            {
                nLDALFactory = new NLDALFactory(dataLibrary);
                // The factory call returns an INLDAL selected by the PortfolioList entry. A new
                // factory is built on each call, and its reference is dropped in finally.
                iNLDAL = nLDALFactory.GetOTDEMasterDAL(DALFactoryClassList.PortfolioList);
                return iNLDAL.GetPortfolioData(parameters);
            }
            catch
            {
                throw;
            }
            finally
            {
                nLDALFactory = null;
            }
        }

        #region Private Functions
        /// <summary>
        /// All four master-detail methods share this selection, so changing the enum entry moves
        /// all of them together.
        /// </summary>
        private IDEMasterDetailDAL CreateDALInstance()
        {
            IDEMasterDetailDAL investmentSchemeDAL = null;
            OtherAssetsDALFactory otherAssetsDALFactory = null;
            try
            {
                otherAssetsDALFactory = new OtherAssetsDALFactory(dataLibrary);
                investmentSchemeDAL = otherAssetsDALFactory.GetOTDEMasterDetailDAL(WMDEMasterDetail.OT_InvestmentScheme_LongNL);
            }
            catch
            {
                throw;
            }
            finally
            {
                otherAssetsDALFactory = null;
            }
            return investmentSchemeDAL;
        }
        #endregion
    }
}
