/*
 * Exposes three scheme queries to the business layer: a transaction count, a maturity amount table
 * and a table of a scheme's transactions. Each public method builds a fresh data-access object
 * through CreateDALInstance and returns its result unchanged. CreateDALInstance wraps the DataLib
 * supplied to the constructor in a new CommonMethodsDALFactory. No state is shared between calls
 * except that DataLib, and exceptions are rethrown with their original stack trace.
 */
using System;
using System.Data;
using System.Data.Common;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.Shared.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM.CommonLib;
using Bralerio.Shared.Report;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class CommonMethodsBL
    {
        /// <summary>
        /// Data library handed to every factory this class creates; if the constructor receives
        /// null, it stays null and is passed on as is.
        /// </summary>
        DataLib dataLibrary = null;
        public CommonMethodsBL(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }
        /// <summary>
        /// This function will return count of transaction done for the investment scheme.
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns>int</returns>
        public int GetSchemeTransactionsCount(ProcessParameters parameters)
        {
            ICommonMethodsDAL commonMethodsDAL = null;
            try
            {
                // A new data-access object is created for each call, so nothing from an earlier
                // query carries over.
                commonMethodsDAL = CreateDALInstance();
                return commonMethodsDAL.GetSchemeTransactionsCount(parameters);
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its stack trace intact, so callers
                // see where the data layer failed.
                throw;
            }
            finally
            {
            }
        }
        /// <summary>
        /// This function will return maturity amount for scheme account
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public DataTable CalculateMaturityAmount(ProcessParameters parameters)
        {
            ICommonMethodsDAL commonMethodsDAL = null;
            try
            {
                commonMethodsDAL = CreateDALInstance();
                return commonMethodsDAL.CalculateMaturityAmount(parameters);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }
        /// <summary>
        /// This function will return transaction date for scheme account
        /// </summary>
        /// <param name="scheCode"></param>
        /// <returns></returns>
        public DataTable GetInvestmentSchemeTransactions(int scheCode)
        {
            ICommonMethodsDAL commonMethodsDAL = null;
            try
            {
                commonMethodsDAL = CreateDALInstance();
                // scheCode is passed straight through; no range or existence check happens here.
                return commonMethodsDAL.GetInvestmentSchemeTransactions(scheCode);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        #region Private Functions
        /// <summary>
        /// Builds a factory over the stored DataLib and asks it for the common-methods data-access
        /// object; any exception from the factory reaches the caller.
        /// </summary>
        private ICommonMethodsDAL CreateDALInstance()
        {
            CommonMethodsDALFactory commonMethodsDALFactory = null;
            try
            {
                commonMethodsDALFactory = new CommonMethodsDALFactory(dataLibrary);
                return commonMethodsDALFactory.GetCommonMethodsDAL();
            }
            catch
            {
                throw;
            }
            finally
            {
                commonMethodsDALFactory = null;
            }
        }
        #endregion
    }
}
