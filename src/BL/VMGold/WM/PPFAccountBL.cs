/*
 * Routes master-detail record work for the PPFACCOUNT kind to the data layer: each public method
 * obtains a DAL through CreateDALInstance, passes its arguments straight on and returns the DAL's
 * result. Reading the master row, reading detail data, saving and deleting are offered, with no
 * validation or report methods. Nothing is cached between calls apart from the DataLib given to
 * the constructor.
 */
using System;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using SharedLibrary = Bralerio.Shared.VMGold;
using DataAccessIDAL = Bralerio.AppServices.DataAccess.IDAL;
using DataAccessDALFactory = Bralerio.AppServices.DataAccess.DALFactory;

namespace Bralerio.AppServices.BL.VMGold.WM
{
    public class PPFAccountBL
    {
        /// <summary>
        /// Set once by the constructor and passed to every factory this class builds.
        /// </summary>
        private DataLib dataLibrary = null;

        public PPFAccountBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

       /// <summary>
       /// Builds an OtherAssetsDALFactory over the stored DataLib and requests the PPFACCOUNT
       /// master-detail DAL; every public method calls this anew rather than keeping a DAL.
       /// </summary>
       private DataAccessIDAL.VMGold.IDEMasterDetailDAL CreateDALInstance()
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory dalFactory = null;
            try
            {
                dalFactory = new DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory(dataLibrary);
                ideMasterDetailDAL = dalFactory.GetOTDEMasterDetailDAL(SharedLibrary.WM.WMDEMasterDetail.PPFACCOUNT);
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
        /// Saves master and detail together through the DAL with no separate validation step here;
        /// the returned flag is whatever the DAL reports.
        /// </summary>
        public Boolean SaveMasterDetail(DataRow masterRow, DataSet detailData)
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
