/*
 * Supplies lookup tables for WM screens by asking WMLookUpDALFactory for a lookup DAL, always with
 * the WMDataTransaction form type, and passing the requested lookup type, plus DBParameters in one
 * overload, on to it. The constructor stores a DAL in a field through CreateDALInstance, but each
 * GetLookUp overload fetches its own DAL from the factory and uses that instead.
 */
using System.Data;
using Bralerio.Shared;
using Bralerio.Shared.DataAccess;

using DataAccessIDAL=Bralerio.AppServices.DataAccess.IDAL;
using DataAccessDALFactory = Bralerio.AppServices.DataAccess.DALFactory;
using Bralerio.AppServices.DataAccess.IDAL;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DALFactory;
using Bralerio.Shared.VMGold.WM;

namespace Bralerio.AppServices.BL.VMGold.WM
{
    public class WMLookUpBL
    {
        private DataLib dataLibrary = null;
        IWMLookUpDAL iwmLookUpDAL = null;

        public WMLookUpBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
            CreateDALInstance();
        }
        
        private void CreateDALInstance()
        {
            try
            {
                // Returns early once the field holds a DAL, so repeated calls keep the first one.
                if (iwmLookUpDAL != null) { return; }

                iwmLookUpDAL = WMLookUpDALFactory.GetDAL(TableSummaryViewFormType.WMDataTransaction, dataLibrary);
            }
            catch
            {
                throw;
            }
        }
        
        public DataTable GetLookUp(WMLookUpType lookUpType)
        {
            IWMLookUpDAL ilookUpDAL = null;
            try
            {
                ilookUpDAL = WMLookUpDALFactory.GetDAL(TableSummaryViewFormType.WMDataTransaction, dataLibrary);
                return ilookUpDAL.GetLookUp(lookUpType);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetLookUp(WMLookUpType wmLookUpType, DBParameters parameters)
        {
            IWMLookUpDAL ilookUpDAL = null;
            try
            {
                ilookUpDAL = WMLookUpDALFactory.GetDAL(TableSummaryViewFormType.WMDataTransaction, dataLibrary);
                return ilookUpDAL.GetLookUp(wmLookUpType, parameters);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This overload takes a TableSummaryViewFormType as the lookup key; its local variable
        /// shares the field's name and hides the field inside this method.
        /// </summary>
        public DataTable GetLookUp(TableSummaryViewFormType lookUpType)
        {
            IWMLookUpDAL iwmLookUpDAL = null;
            try
            {
                iwmLookUpDAL = WMLookUpDALFactory.GetDAL(TableSummaryViewFormType.WMDataTransaction,dataLibrary);
                return iwmLookUpDAL.GetLookUp(lookUpType);
            }
            catch
            {
                throw;
            }
        }
     
    }
}
