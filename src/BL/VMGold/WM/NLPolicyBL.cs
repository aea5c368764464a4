/*
 * Serves master-detail records and report data for the NLPOLICY entity by handing each call to a
 * data-access object built from a factory. Master-detail reads, saves, deletes and validation go
 * through an IDEMasterDetailDAL from OtherAssetsDALFactory with the NLPOLICY master-detail kind.
 * The portfolio and detail report queries go through an INLDAL from NLDALFactory with the NLPOLICY
 * class entry. No DAL is cached: every public method builds a fresh factory and DAL, so the only
 * state shared between calls is the DataLib given to the constructor, and each catch rethrows the
 * original exception unchanged.
 */
using System;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using SharedLibrary = Bralerio.Shared.VMGold;
using DataAccessIDAL = Bralerio.AppServices.DataAccess.IDAL;
using DataAccessDALFactory = Bralerio.AppServices.DataAccess.DALFactory;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.BL.VMGold.WM
{
    public class NLPolicyBL
    {
        /// <summary>
        /// Assigned only by the constructor and handed to every factory this class creates, so all
        /// DALs from one instance work against the same data library.
        /// </summary>
        private DataLib dataLibrary = null;

        public NLPolicyBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// Builds a new OtherAssetsDALFactory over the stored DataLib and asks it for the NLPOLICY
        /// master-detail DAL; each master-detail method calls this first, so the factory is asked
        /// again on every call.
        /// </summary>
        private DataAccessIDAL.VMGold.IDEMasterDetailDAL CreateDALInstance()
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory dalFactory = null;
            try
            {
                dalFactory = new DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory(dataLibrary);
                ideMasterDetailDAL = dalFactory.GetOTDEMasterDetailDAL(SharedLibrary.WM.WMDEMasterDetail.NLPOLICY);
            }
            catch
            {
                throw;
            }
            finally
            {
                dalFactory = null;
            }
            return ideMasterDetailDAL;
        }

        public DataRow GetMasterRow(Object primaryKey)
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            try
            {
                ideMasterDetailDAL = CreateDALInstance();
                return ideMasterDetailDAL.GetMasterRow(primaryKey);
            }
            catch
            {
                throw;
            }
        }

        public Boolean SaveMasterDetail(DataRow masterRow, DataSet detailData)
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            try
            {
                ideMasterDetailDAL = CreateDALInstance();
                // The master row and detail DataSet go to the DAL in one call, with no validation
                // step here; the returned flag is the DAL's own.
                return ideMasterDetailDAL.SaveMasterDetail(masterRow, detailData);
            }
            catch
            {
                throw;
            }
        }

        public Boolean DeleteMasterDetail(object primaryKey)
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            try
            {
                ideMasterDetailDAL = CreateDALInstance();
                return ideMasterDetailDAL.DeleteMasterDetail(primaryKey);
            }
            catch
            {
                throw;
            }

        }

        public DataSet GetDetailData(object primaryKey)
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            try
            {
                ideMasterDetailDAL = CreateDALInstance();
                return ideMasterDetailDAL.GetDetailData(primaryKey);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Runs the DAL's check on a master row alone and returns its result; SaveMasterDetail in
        /// this class does not invoke it, so a caller that needs the check must call this before
        /// saving.
        /// </summary>
        public Boolean ValidateMasterDetail(DataRow masterDetail)
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            try
            {
                ideMasterDetailDAL = CreateDALInstance();
                return ideMasterDetailDAL.ValidateMasterDetail(masterDetail);
            }
            catch
            {
                throw;
            }
        }
        #region Added for Portfolio Report
        /// <summary>
        /// This method is used to process the report filter parameters and to get all required client name details for Generation of Report.
        /// </summary>
        /// <param name="parameters">ProcessParameters parameters</param>
        
        public DataTable  GetPortfolioData(ProcessParameters parameters)
        {
            DataAccessIDAL.VMGold.WM.INLDAL iDAL = null;
            DataAccessDALFactory.VMGold.WM.NLDALFactory dalFactory = null;
            try
            {
                // Report queries use a different factory, NLDALFactory, keyed by
                // DALFactoryClassList.NLPOLICY rather than the WMDEMasterDetail value used by the
                // record methods, and the DAL's table is returned as is.
                dalFactory = new DataAccessDALFactory.VMGold.WM.NLDALFactory(dataLibrary);
                iDAL = dalFactory.GetOTDEMasterDAL(DataAccessDALFactory.VMGold.WM.DALFactoryClassList.NLPOLICY);
                return iDAL.GetPortfolioData(parameters);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Same route as GetPortfolioData, but returns the DataSet from INLDAL.GetDetailsData for
        /// the given report parameters.
        /// </summary>
        public DataSet GetDetailsData(ProcessParameters parameters)
        {
            DataAccessIDAL.VMGold.WM.INLDAL iDAL = null;
            DataAccessDALFactory.VMGold.WM.NLDALFactory dalFactory = null;
            try
            {
                dalFactory = new DataAccessDALFactory.VMGold.WM.NLDALFactory(dataLibrary);
                iDAL = dalFactory.GetOTDEMasterDAL(DataAccessDALFactory.VMGold.WM.DALFactoryClassList.NLPOLICY);
                return iDAL.GetDetailsData(parameters);
            }
            catch
            {
               throw;
            }
        }
        #endregion
    }
}
