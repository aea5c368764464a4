/*
 * Returns table-summary-view data through an ITableSummaryViewDAL that TableSummaryViewDALFactory
 * creates for the WMDataTransaction form type and that is kept in a field for the life of the
 * instance.
 */
using System;
using System.Data;
using Bralerio.Shared.DataAccess;

using DataAccessIDAL=Bralerio.AppServices.DataAccess.IDAL;
using DataAccessDALFactory = Bralerio.AppServices.DataAccess.DALFactory;
using Bralerio.AppServices.DataAccess.IDAL;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DALFactory;
using Bralerio.Shared.VMGold.WM;

namespace Bralerio.AppServices.BusinessLogic
{
    public class TableSummaryViewBL
    {
        private DataLib dataLibrary = null;
        ITableSummaryViewDAL iTableSummaryViewDAL = null;

        public TableSummaryViewBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
            CreateDALInstance();
        }
        
        #region Private Methods
        private void CreateDALInstance()
        {
            try
            {
                if (iTableSummaryViewDAL != null) { return; }

                iTableSummaryViewDAL = TableSummaryViewDALFactory.GetDAL(TableSummaryViewFormType.WMDataTransaction, dataLibrary);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Interface Methods
        
        #region TableSummaryView
        //for Table SummaryView
        
        public DataTable GetTableSummaryViewData(Object  parameter)
        {
            try
            {
                // The constructor already ran CreateDALInstance; calling it again does nothing
                // once the field is set and asks the factory again only while the field is still
                // null.
                CreateDALInstance();
                // The parameter object is passed through unchanged.
                return iTableSummaryViewDAL.GetTableSummaryViewData(parameter);
            }
            catch
            {
                throw;
            }
        }

        #endregion
        #endregion
    }
}
