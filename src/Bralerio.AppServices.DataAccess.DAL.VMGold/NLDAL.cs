/*
 * Builds the portfolio and detail tables for one kind of holding, chosen once in the constructor.
 * GetPortfolioData runs the single SQL that PortfolioQuery picks for that kind. GetDetailsData
 * runs every named query from DetailQueries and adds each result to a DataSet as its own table.
 * Every query gets the same converted parameter set. A kind with no query in a switch gets a
 * NotSupportedException, so a kind may support portfolio data, detail data, or only one of them.
 * The internal PPF and policy SQL strings are composed here so that the queries built from them
 * share the same filters.
 */
using System;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DAL.VMGold
{
    /// <summary>
    /// The portfolio and details data of each kind of holding, one query per kind. The queries
    /// filter by the parameters of QueryParameters.FilterNames, each when it is given.
    /// </summary>
    public class NLDAL : INLDAL
    {
        /// <summary>
        /// The PPF transactions (t) with their account (a) and member (m), and the clauses that
        /// keep those of the member, group and account asked for, and of the transaction.
        /// </summary>
        internal const string PPFJoins = " FROM PPFTransaction t JOIN PPFAccount a ON a.PPFAccoID = t.PPFAccoID JOIN Members m ON m.MembID = a.MembID";

        /// <summary>
        /// A PPF transaction's amount as it moves the balance: withdrawals less, deposits and
        /// interest more.
        /// </summary>
        internal const string PPFSignedAmount = "CASE WHEN t.TranType = 'W' THEN -t.Amount ELSE t.Amount END";

        /// <summary>
        /// The text opens with WHERE, so anything added after it must begin with AND, as PPFFilter
        /// and the date filters do.
        /// </summary>
        internal static readonly string PPFAccountFilter = " WHERE " + QueryParameters.MemberFilter + " AND " + QueryParameters.Filter("a.PPFAccoID", "PPFAccoID");

        /// <summary>
        /// Appends the transaction filter to the account and member filters; every PPF query below
        /// uses this combined clause.
        /// </summary>
        internal static readonly string PPFFilter = PPFAccountFilter + " AND " + QueryParameters.Filter("t.PPFTranID", "PPFTranID");

        /// <summary>
        /// Sorted by account number, then date, then id, so one account's transactions come
        /// together in date order.
        /// </summary>
        internal static readonly string PPFTransactionRows = "SELECT t.PPFTranID, a.PPFAccoID, a.AccoNumb, m.FullName, t.RefeNumb, t.TranDate, t.TranType, t.Amount"
            + PPFJoins + PPFFilter + " AND " + QueryParameters.DateFilter("t.TranDate") + " ORDER BY a.AccoNumb, t.TranDate, t.PPFTranID";

        /// <summary>
        /// Selects the instrument rows of exactly the transactions that PPFTransactionRows returns,
        /// because the subquery repeats the same joins, filters and date range. The two detail
        /// tables therefore match row for row by PPFTranID.
        /// </summary>
        internal static readonly string PPFInstrumentRows = "SELECT d.* FROM PPFTransactionDetail d WHERE d.PPFTranID IN (SELECT t.PPFTranID" + PPFJoins + PPFFilter
            + " AND " + QueryParameters.DateFilter("t.TranDate") + ") ORDER BY d.PPFTranID, d.PPFTranDetaID";

        /// <summary>
        /// The PPF transactions asked for, a row for each instrument they were paid with.
        /// </summary>
        internal static readonly string PPFTransactionInstruments = "SELECT t.PPFTranID, a.PPFAccoID, a.AccoNumb, m.FullName, t.RefeNumb, t.TranDate, t.TranType, t.Amount,"
            + " d.PaymMode, d.InstNumb, d.BankName, d.Amount AS InstAmount" + PPFJoins + " LEFT JOIN PPFTransactionDetail d ON d.PPFTranID = t.PPFTranID" + PPFFilter
            + " AND " + QueryParameters.DateFilter("t.TranDate");

        /// <summary>
        /// The policies of the member or group, one row each, with the premiums paid on them.
        /// </summary>
        internal static readonly string PolicyRows = "SELECT p.NLPoliID, m.MembID, m.FullName, p.PoliNumb, p.InsuComp, p.PoliType, p.StarDate, p.RenewDate, p.SumAssu,"
            + " (SELECT COALESCE(SUM(d.Amount), 0) FROM NLPolicyDetail d WHERE d.NLPoliID = p.NLPoliID) AS PremiumPaid"
            + " FROM NLPolicy p JOIN Members m ON m.MembID = p.MembID"
            + " WHERE " + QueryParameters.MemberFilter + " ORDER BY m.FullName, p.PoliNumb";

        private DataLib dataLibrary = null;
        /// <summary>
        /// Picks the SQL in both switches below and also names the portfolio table.
        /// </summary>
        private DALFactoryClassList kind;

        /// <summary>
        /// Initializes a new instance of the <see cref="NLDAL" /> class for one kind.
        /// </summary>
        public NLDAL(DataLib dataLib, DALFactoryClassList kind)
        {
            this.dataLibrary = dataLib;
            this.kind = kind;
        }

        /// <summary>
        /// The holdings of the member or group, one row each, with what is invested and what
        /// it is worth or matures to.
        /// </summary>
        public DataTable GetPortfolioData(ProcessParameters parameters)
        {
            DataTable portfolio = null;
            try
            {
                // The whole parameter set goes to the query, whichever of its names the SQL
                // actually uses.
                portfolio = dataLibrary.GetDataTable(PortfolioQuery(), QueryParameters.From(parameters));
                // An enum prints its member name, so the FIXEDTERM kind gives a table named
                // "FIXEDTERM".
                portfolio.TableName = kind.ToString();
                return portfolio;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The detail rows behind the holdings, one table per kind of row.
        /// </summary>
        public DataSet GetDetailsData(ProcessParameters parameters)
        {
            DataSet details = new DataSet();
            DataTable table = null;
            try
            {
                // Runs the queries in the order listed, naming each table by the tuple's first
                // item. An exception from any query leaves this method without returning the
                // tables already read.
                foreach ((string name, string sql) in DetailQueries())
                {
                    table = dataLibrary.GetDataTable(sql, QueryParameters.From(parameters));
                    table.TableName = name;
                    details.Tables.Add(table);
                }
                return details;
            }
            catch
            {
                throw;
            }
        }

        private string PortfolioQuery()
        {
            switch (kind)
            {
                // Uses the rate stored on the deposit. The LEFT JOIN keeps deposits whose InveID
                // matches no scheme; for those, CompFreq comes through as null.
                case DALFactoryClassList.FIXEDTERM:
                    return "SELECT f.FixeTermID, m.MembID, m.FullName, f.InveID, f.RefeNumb, f.InveDate, f.MatuDate, f.InteRate, f.Amount AS InveAmount,"
                        + " MaturityAmount(f.Amount, f.InteRate, s.CompFreq, f.InveDate, f.MatuDate) AS MatuAmount"
                        + " FROM FixedTerm f JOIN Members m ON m.MembID = f.MembID LEFT JOIN InvestmentScheme s ON s.ScheCode = f.InveID"
                        + " WHERE " + QueryParameters.MemberFilter + " ORDER BY m.FullName, f.InveDate, f.FixeTermID";
                // Reuses PolicyRows. COALESCE makes PremiumPaid 0 for a policy that has no premium
                // rows.
                case DALFactoryClassList.NLPOLICY:
                    return PolicyRows;
                // For example, purchases of 10 units costing 50000 and sales of 4 give a Quantity
                // of 6 and an InveAmount of ROUND(50000 * 6 / 10, 2) = 30000. A latest rate of
                // 5200 then gives a CurrValue of 31200. The latest bill is searched across all
                // members' purchases and sales of that metal, not only this member's.
                case DALFactoryClassList.BULLION:
                    // The metal held is what was bought less what was sold, at its average cost,
                    // and is worth its quantity at the rate of the latest bill of that metal.
                    return "SELECT m.MembID, m.FullName, b.Metal, b.Quantity - COALESCE(s.Quantity, 0) AS Quantity,"
                        + " ROUND(b.Amount * (b.Quantity - COALESCE(s.Quantity, 0)) / b.Quantity, 2) AS InveAmount, r.Rate AS CurrRate,"
                        + " ROUND((b.Quantity - COALESCE(s.Quantity, 0)) * r.Rate, 2) AS CurrValue"
                        + " FROM (SELECT MembID, Metal, SUM(Quantity) AS Quantity, SUM(Amount) AS Amount FROM Bullion GROUP BY MembID, Metal) b"
                        + " JOIN Members m ON m.MembID = b.MembID"
                        + " LEFT JOIN (SELECT MembID, Metal, SUM(Quantity) AS Quantity FROM BullionSale GROUP BY MembID, Metal) s ON s.MembID = b.MembID AND s.Metal = b.Metal"
                        + " CROSS JOIN LATERAL (SELECT Rate FROM (SELECT Metal, PurcDate AS TranDate, Rate FROM Bullion UNION ALL SELECT Metal, SaleDate, Rate FROM BullionSale) bill"
                        + " WHERE bill.Metal = b.Metal ORDER BY bill.TranDate DESC LIMIT 1) r"
                        + " WHERE " + QueryParameters.MemberFilter + " ORDER BY m.FullName, b.Metal";
                // Unlike FIXEDTERM, this kind takes the scheme's rate in force on InveDate from
                // SchemeRate instead of the stored rate. The inner join drops deposits whose
                // InveID is not a scheme. The LEFT JOIN LATERAL ... ON true keeps a deposit even
                // when no rate applies, and InteRate is then null.
                case DALFactoryClassList.PortfolioList:
                    return "SELECT f.FixeTermID, m.MembID, m.FullName, s.ScheCode, s.ScheName, f.RefeNumb, f.InveDate, f.MatuDate, f.Amount AS InveAmount, r.InteRate,"
                        + " MaturityAmount(f.Amount, r.InteRate, s.CompFreq, f.InveDate, f.MatuDate) AS MatuAmount"
                        + " FROM FixedTerm f JOIN InvestmentScheme s ON s.ScheCode = f.InveID JOIN Members m ON m.MembID = f.MembID"
                        + " LEFT JOIN LATERAL SchemeRate(s.ScheCode, f.InveDate) r ON true"
                        + " WHERE " + QueryParameters.MemberFilter + " ORDER BY m.FullName, s.ScheName, f.InveDate, f.FixeTermID";
                // FIXEDTERM, NLPOLICY, BULLION and PortfolioList are the only kinds with a
                // portfolio query.
                default:
                    throw new NotSupportedException("The portfolio data of " + kind + " is not served.");
            }
        }

        /// <summary>
        /// Returns one or more (table name, SQL) pairs; BULLION and the PPF subreport kind each
        /// return two. FIXEDTERM and PortfolioList have no case here and throw.
        /// </summary>
        private (string, string)[] DetailQueries()
        {
            switch (kind)
            {
                case DALFactoryClassList.NLPOLICY:
                    return new[] { ("NLPolicyDetail", "SELECT d.NLPoliDetaID, p.NLPoliID, m.FullName, p.PoliNumb, d.PremDate, d.Amount"
                        + " FROM NLPolicyDetail d JOIN NLPolicy p ON p.NLPoliID = d.NLPoliID JOIN Members m ON m.MembID = p.MembID"
                        + " WHERE " + QueryParameters.MemberFilter + " AND " + QueryParameters.DateFilter("d.PremDate") + " ORDER BY m.FullName, p.PoliNumb, d.PremDate") };
                case DALFactoryClassList.BULLION:
                    return new[]
                    {
                        ("Bullion", "SELECT b.BullID, m.FullName, b.Metal, b.BillNumb, b.PurcDate, b.Quantity, b.Rate, b.Amount FROM Bullion b JOIN Members m ON m.MembID = b.MembID"
                            + " WHERE " + QueryParameters.MemberFilter + " AND " + QueryParameters.DateFilter("b.PurcDate") + " ORDER BY m.FullName, b.PurcDate, b.BullID"),
                        ("BullionSale", "SELECT b.BullSaleID, m.FullName, b.Metal, b.BillNumb, b.SaleDate, b.Quantity, b.Rate, b.Amount FROM BullionSale b JOIN Members m ON m.MembID = b.MembID"
                            + " WHERE " + QueryParameters.MemberFilter + " AND " + QueryParameters.DateFilter("b.SaleDate") + " ORDER BY m.FullName, b.SaleDate, b.BullSaleID")
                    };
                // Returns the PPF transactions and the instruments they were paid with as two
                // separate tables, related by PPFTranID.
                case DALFactoryClassList.Get_Data_For_OT_Policy_related_Details_Subreport:
                    return new[]
                    {
                        ("PPFTransaction", PPFTransactionRows),
                        ("PPFTransactionDetail", PPFInstrumentRows)
                    };
                // Appends " AND " directly after WMOtherAssetsReportDAL.StockTransactions, so that
                // text must end inside a WHERE clause. A missing STT or brokerage reads as 0.
                case DALFactoryClassList.STLRDetails:
                    return new[] { ("STLRDetails", "SELECT t.TranID, d.DemaAccoID, d.DemaAccoNumb, m.MembID, m.FullName, s.ScriID, s.ScriFullName, t.ContNumb, t.TranType, t.TranDate,"
                        + " t.Units, t.Amount, COALESCE(t.STT, 0) AS STT, COALESCE(t.Brokerage, 0) AS Brokerage"
                        + WMOtherAssetsReportDAL.StockTransactions + " AND " + QueryParameters.DateFilter("t.TranDate") + " ORDER BY d.DemaAccoNumb, s.ScriFullName, t.TranDate, t.TranID") };
                // Returns one row per fund of each policy, so PremiumPaid repeats on every fund
                // row of the same policy. FundValue is Units times NAV rounded to 2 places; for
                // example, 120.5 units at 31.42 give 3786.11.
                case DALFactoryClassList.ULIP:
                    return new[] { ("Ulip", "SELECT u.PoliKey, m.FullName, f.FundID, f.FundName, f.Units, f.NAV, f.NavDate, ROUND(f.Units * f.NAV, 2) AS FundValue, u.PremiumPaid"
                        + " FROM Ulip u JOIN UlipFund f ON f.PoliKey = u.PoliKey JOIN Members m ON m.MembID = u.MembID"
                        + " WHERE " + QueryParameters.MemberFilter + " ORDER BY m.FullName, u.PoliKey, f.FundID") };
                // NLPOLICY, BULLION, the PPF subreport kind, STLRDetails and ULIP are the only
                // kinds with detail queries.
                default:
                    throw new NotSupportedException("The details data of " + kind + " is not served.");
            }
        }
    }
}
