/*
 * Looks up the interest rate row for an investment scheme on a given investment date.
 * GetFISingleInvestmentRate creates a data-access object through CreateDALInstance on every call,
 * returns its row unchanged and rethrows any exception.
 */
using System;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.Shared.VMGold.WM;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class FISingleInvestmentBL
    {
        DataLib dataLibrary = null;

        public FISingleInvestmentBL(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        /// <summary>
        /// This function will return interest rate for investment scheme
        /// </summary>
        /// <param name="scheCode"></param>
        /// <param name="investmentDate"></param>
        /// <returns></returns>
        public DataRow GetFISingleInvestmentRate(int scheCode, DateTime investmentDate)
        {
            IFISingleInvestment fiSingleInvestmentDAL = null;
            try
            {
                // scheCode and investmentDate are forwarded without validation. The data-access
                // object decides which rate applies to the date.
                fiSingleInvestmentDAL = CreateDALInstance();
                return fiSingleInvestmentDAL.GetFISingleInvestmentRate(scheCode, investmentDate);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Private Functions
        private IFISingleInvestment CreateDALInstance()
        {
            IFISingleInvestment fiSingleInvestmentDAL = null;
            FISingleInvestmentDALFactory fiSingleInvestmentDALFactory = null;
            try
            {
                fiSingleInvestmentDALFactory = new FISingleInvestmentDALFactory(dataLibrary);
                // The stored DataLib goes both to the factory's constructor and to its getter. The
                // factory reference is dropped in finally once the data-access object is obtained.
                fiSingleInvestmentDAL = fiSingleInvestmentDALFactory.GetfiSingleInvestmentDAL(dataLibrary);
            }
            catch
            {
                throw;
            }
            finally
            {
                fiSingleInvestmentDALFactory = null;
            }
            return fiSingleInvestmentDAL;
        }
        #endregion
    }
}
