/*
 * Reads and saves a single master row for the master entry WMDEMaster.OT_DEMatAcc_TNSRet. Both
 * public methods get a new master data-access object from an OtherAssetsDALFactory built over the
 * constructor's DataLib, and return its result unchanged.
 */
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;

using System.Data.Common;
using Bralerio.Shared.VMGold.WM;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class DematAccountBL
    {
        DataLib DataLibrary;

        public DematAccountBL(DataLib dataLibrary)
        {
            this.DataLibrary = dataLibrary;
        }
        #region Private Functions
        private IDEMasterDAL CreateDALInstance()
        {
            IDEMasterDAL iDEMasterDAL = null;
            OtherAssetsDALFactory otherAssetsDALFactory = null;
            try
            {
                otherAssetsDALFactory = new OtherAssetsDALFactory(DataLibrary);
                // The enum value selects which master data-access implementation the factory
                // returns, so changing it points both public methods at a different
                // implementation.
                iDEMasterDAL = otherAssetsDALFactory.GetOTDEMasterDAL(WMDEMaster.OT_DEMatAcc_TNSRet);
            }
            catch
            {
                throw;
            }
            finally
            {
                otherAssetsDALFactory = null;
            }
            return iDEMasterDAL;
        }
        #endregion

        #region IDEMasterDAL Members

        /// <summary>
        /// primaryKey is forwarded as an object, so the data-access object sets its expected type;
        /// nothing is checked here.
        /// </summary>
        public DataRow GetMasterRow(object primaryKey)
        {
            IDEMasterDAL iDEMasterDAL = null;
            try
            {
                iDEMasterDAL = CreateDALInstance();
                return iDEMasterDAL.GetMasterRow(primaryKey);
            }
            catch
            {
                throw;
            }
        }

        public bool SaveMaster(DataRow masterRow)
        {
            IDEMasterDAL iDEMasterDAL = null;
            try
            {
                iDEMasterDAL = CreateDALInstance();
                // The returned flag is the data-access object's own result; this method adds no
                // validation of masterRow.
                return iDEMasterDAL.SaveMaster(masterRow);
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
