using System;
using System.Data;
using Npgsql;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM.CommonLib;

namespace Bralerio.AppServices.DataAccess.DAL.VMGold
{
    /// <summary>
    /// The rates of investment schemes and the fixed-term deposits made in them (FixedTerm rows
    /// whose InveID is the scheme's ScheCode).
    /// </summary>
    public class InvestmentSchemeDAL : ICommonMethodsDAL, IFISingleInvestment
    {
        private DataLib dataLibrary = null;

        public InvestmentSchemeDAL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// The number of deposits made in the scheme ScheCode.
        /// </summary>
        public int GetSchemeTransactionsCount(ProcessParameters parameters)
        {
            try
            {
                return Convert.ToInt32(dataLibrary.ExecuteScalar("SELECT COUNT(*) FROM FixedTerm WHERE InveID = @ScheCode",
                    new NpgsqlParameter("ScheCode", parameters.Item("ScheCode").Value)));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// One row: the rate of the scheme ScheCode in force on InveDate (InteRate) and what
        /// Amount, deposited on InveDate, matures to on MatuDate at that rate compounded at the
        /// scheme's frequency (MatuAmount).
        /// </summary>
        public DataTable CalculateMaturityAmount(ProcessParameters parameters)
        {
            try
            {
                return dataLibrary.GetDataTable("SELECT s.ScheCode, r.InteRate, MaturityAmount(@Amount, r.InteRate, s.CompFreq, @InveDate, @MatuDate) AS MatuAmount"
                    + " FROM InvestmentScheme s LEFT JOIN LATERAL SchemeRate(s.ScheCode, @InveDate) r ON true WHERE s.ScheCode = @ScheCode",
                    QueryParameters.From(parameters, "ScheCode", "Amount", "InveDate", "MatuDate"));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The deposits made in the scheme, by date.
        /// </summary>
        public DataTable GetInvestmentSchemeTransactions(int scheCode)
        {
            try
            {
                return dataLibrary.GetDataTable("SELECT f.FixeTermID, f.MembID, m.FullName, f.RefeNumb, f.InveDate, f.MatuDate, f.Amount"
                    + " FROM FixedTerm f JOIN Members m ON m.MembID = f.MembID WHERE f.InveID = @ScheCode ORDER BY f.InveDate, f.FixeTermID",
                    new NpgsqlParameter("ScheCode", scheCode));
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The scheme's rate row in force on the investment date, or null before its first rate.
        /// </summary>
        public DataRow GetFISingleInvestmentRate(int scheCode, DateTime investmentDate)
        {
            DataTable rate = null;
            try
            {
                rate = dataLibrary.GetDataTable("SELECT * FROM SchemeRate(@ScheCode, @InveDate)",
                    new NpgsqlParameter("ScheCode", scheCode), new NpgsqlParameter("InveDate", investmentDate));
                return rate.Rows.Count > 0 ? rate.Rows[0] : null;
            }
            catch
            {
                throw;
            }
        }
    }
}
