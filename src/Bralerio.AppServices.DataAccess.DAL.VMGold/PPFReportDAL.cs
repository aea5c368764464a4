using System.Data;
using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DAL.VMGold
{
    /// <summary>
    /// The PPF transaction report and the PPF account maturity report. Both filter by the
    /// parameters of QueryParameters.FilterNames, each when it is given: StartDate and EndDate
    /// bound the transaction dates of the one and the maturity dates of the other.
    /// </summary>
    public class PPFReportDAL : IPPFTransactionReportDAL, IPPFAccountMaturityReportDAL
    {
        private DataLib dataLibrary = null;

        public PPFReportDAL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// The transactions asked for, one row each.
        /// </summary>
        public DataTable GetPPFTransaction(DBParameters parameters)
        {
            return Query("PPFTransaction", NLDAL.PPFTransactionRows, parameters);
        }

        /// <summary>
        /// The instruments the transactions asked for were paid with.
        /// </summary>
        public DataTable GetPPFDetailTrans(DBParameters parameters)
        {
            return Query("PPFTransactionDetail", NLDAL.PPFInstrumentRows, parameters);
        }

        /// <summary>
        /// The report: the transactions asked for, a row for each instrument.
        /// </summary>
        public DataTable ProcessData(DBParameters parameters)
        {
            return Query("PPFTransactionReport", NLDAL.PPFTransactionInstruments + " ORDER BY a.AccoNumb, t.TranDate, t.PPFTranID, d.PPFTranDetaID", parameters);
        }

        /// <summary>
        /// The accounts maturing in the range, one row each.
        /// </summary>
        public DataTable GetPPFAccountMaturityReportDetails(DBParameters parameters)
        {
            return Query("PPFAccountMaturity", TableViewDAL.PPFAccountMaturities + " ORDER BY a.MatuDate, a.PPFAccoID", parameters);
        }

        /// <summary>
        /// The transactions of the accounts maturing in the range.
        /// </summary>
        public DataTable GetPPFAccountMaturityDetails(DBParameters parameters)
        {
            return Query("PPFTransaction", "SELECT t.* FROM PPFTransaction t WHERE t.PPFAccoID IN (SELECT v.PPFAccoID FROM (" + TableViewDAL.PPFAccountMaturities + ") v)"
                + " ORDER BY t.PPFAccoID, t.TranDate, t.PPFTranID", parameters);
        }

        /// <summary>
        /// The number of accounts maturing in the range that the FilterCriteriaTable given keeps,
        /// as view 313 counts them.
        /// </summary>
        public int GetPPFAccountMaturityRecordCount(DBParameters parameters)
        {
            try
            {
                return new TableViewDAL(dataLibrary).GetCount(TableViewDAL.PPFAccountMaturities, parameters);
            }
            catch
            {
                throw;
            }
        }

        private DataTable Query(string name, string sql, DBParameters parameters)
        {
            DataTable table = null;
            try
            {
                table = dataLibrary.GetDataTable(sql, QueryParameters.From(parameters));
                table.TableName = name;
                return table;
            }
            catch
            {
                throw;
            }
        }
    }
}
