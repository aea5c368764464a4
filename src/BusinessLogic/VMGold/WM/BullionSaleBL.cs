/*
 * Reads and saves BULLION_SALE master-detail records by handing each call to a DAL from
 * OtherAssetsDALFactory. It offers master row, detail data and save, with no delete or report
 * methods; each method builds its own DAL, and only the constructor's DataLib persists.
 */
using Bralerio.Shared.DataAccess;
using DataAccessIDAL = Bralerio.AppServices.DataAccess.IDAL;
using DataAccessDALFactory = Bralerio.AppServices.DataAccess.DALFactory;
using System.Data;
using Bralerio.Shared.Report;
using SharedLibrary = Bralerio.Shared.VMGold;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;
using Bralerio.Shared.VMGold.WM;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class BullionSaleBL
    {
        /// <summary>
        /// The field shares the constructor parameter's name, which is why the constructor assigns
        /// it through this.
        /// </summary>
        private DataLib dataLib = null;

        public BullionSaleBL(DataLib dataLib)
        {
            this.dataLib = dataLib;
        }

        /// <summary>
        /// Same factory as the other master-detail classes, selected by the BULLION_SALE kind
        /// rather than BULLION.
        /// </summary>
        private DataAccessIDAL.VMGold.IDEMasterDetailDAL CreateDALInstance()
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory dalFactory = null;
            try
            {
                dalFactory = new DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory(dataLib);
                ideMasterDetailDAL = dalFactory.GetOTDEMasterDetailDAL(SharedLibrary.WM.WMDEMasterDetail.BULLION_SALE);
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

        public System.Data.DataSet GetDetailData(object primaryKey)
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
        /// Master row and detail DataSet go to the DAL in one call; the result is its success flag,
        /// with no validation first.
        /// </summary>
        public bool SaveMasterDetail(System.Data.DataRow masterRow, System.Data.DataSet detailData)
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
