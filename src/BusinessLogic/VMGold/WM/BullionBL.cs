/*
 * Handles BULLION records at the business layer, splitting work between two data-access routes.
 * Record reads, saves and deletes go through a master-detail DAL from OtherAssetsDALFactory with
 * the BULLION kind, created anew by CreateDALInstance on each call. Portfolio and detail report
 * queries go through an INLDAL from NLDALFactory with the BULLION class entry, also created per
 * call. The DataLib from the constructor is the only state kept.
 */
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using SharedLibrary = Bralerio.Shared.VMGold;
using DataAccessIDAL = Bralerio.AppServices.DataAccess.IDAL;
using DataAccessDALFactory = Bralerio.AppServices.DataAccess.DALFactory;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class BullionBL
    {
        private DataLib dataLibrary = null;

        public BullionBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        public System.Data.DataRow GetMasterRow(object primaryKey)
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

        /// <summary>
        /// Creates an OtherAssetsDALFactory over the stored DataLib and asks it for the BULLION
        /// master-detail DAL; the factory reference is dropped once the DAL is obtained.
        /// </summary>
        private DataAccessIDAL.VMGold.IDEMasterDetailDAL CreateDALInstance()
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory dalFactory = null;
            try
            {
                dalFactory = new DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory(dataLibrary);
                ideMasterDetailDAL = dalFactory.GetOTDEMasterDetailDAL(SharedLibrary.WM.WMDEMasterDetail.BULLION);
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

        /// <summary>
        /// Report path: unlike the record methods, this uses NLDALFactory and returns the INLDAL
        /// portfolio table unchanged for the given ProcessParameters.
        /// </summary>
        public DataTable GetPortfolioData(ProcessParameters parameters)
        {
            DataAccessIDAL.VMGold.WM.INLDAL iDAL = null;
            DataAccessDALFactory.VMGold.WM.NLDALFactory dalFactory = null;
            try
            {
                dalFactory = new DataAccessDALFactory.VMGold.WM.NLDALFactory(dataLibrary);
                iDAL = dalFactory.GetOTDEMasterDAL(DataAccessDALFactory.VMGold.WM.DALFactoryClassList.BULLION);
                return iDAL.GetPortfolioData(parameters);
            }
            catch
            {
                throw;
            }
            finally
            {
                dalFactory = null;
            }
        }

        /// <summary>
        /// Same report route as GetPortfolioData, returning the DataSet from INLDAL.GetDetailsData
        /// without reshaping.
        /// </summary>
        public DataSet GetDetailsData(ProcessParameters parameters)
        {
            DataAccessIDAL.VMGold.WM.INLDAL iDAL = null;
            DataAccessDALFactory.VMGold.WM.NLDALFactory dalFactory = null;
            try
            {
                dalFactory = new DataAccessDALFactory.VMGold.WM.NLDALFactory(dataLibrary);
                iDAL = dalFactory.GetOTDEMasterDAL(DataAccessDALFactory.VMGold.WM.DALFactoryClassList.BULLION);
                return iDAL.GetDetailsData(parameters);
            }
            catch
            {
                throw;
            }
            finally
            {
                dalFactory = null;
            }
        }

        /// <summary>
        /// Deletes by the same key GetMasterRow reads with, returning the DAL's success flag.
        /// </summary>
        public bool DeleteMasterDetail(object primaryKey)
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
        /// Saves master and detail in one DAL call with no validation step here; the flag returned
        /// is the DAL's own.
        /// </summary>
        public bool SaveMasterDetail(DataRow masterRow, DataSet detailData)
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            try
            {
                ideMasterDetailDAL = CreateDALInstance();
                return ideMasterDetailDAL.SaveMasterDetail(masterRow, detailData);
            }
            catch
            {
                throw;
            }
        }
    }
}
