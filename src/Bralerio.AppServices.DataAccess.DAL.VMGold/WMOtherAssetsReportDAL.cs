using System;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using Bralerio.Shared.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DAL.VMGold
{
    /// <summary>
    /// The data of each other-assets report, one query per report. The queries filter by the
    /// parameters of QueryParameters.FilterNames, each when it is given.
    /// </summary>
    public class WMOtherAssetsReportDAL : IProcessReportData
    {
        /// <summary>
        /// The stock transactions (t) with their account (d), member (m) and scrip (s), and the
        /// clauses that keep those of the member, group, demat account and scrip asked for.
        /// </summary>
        private const string StockJoins = " FROM StockTransaction t JOIN DematAccount d ON d.DemaAccoID = t.DemaAccoID JOIN Members m ON m.MembID = d.MembID"
            + " JOIN Scrips s ON s.ScriID = t.ScriID";

        private static readonly string StockFilter = " WHERE " + QueryParameters.MemberFilter + " AND " + QueryParameters.Filter("d.DemaAccoID", "DemaAccoID")
            + " AND " + QueryParameters.Filter("s.ScriID", "ScriID");

        internal static readonly string StockTransactions = StockJoins + StockFilter;

        /// <summary>
        /// The events held in the records: deposits and PPF accounts maturing, policies renewed,
        /// of the member and group asked for. A record with no date holds no event.
        /// </summary>
        private static readonly string Events = "SELECT e.*, m.FullName FROM (SELECT 'Deposit maturity' AS EventType, f.MembID, f.RefeNumb AS RecoNumb, f.MatuDate AS EventDate, f.Amount FROM FixedTerm f"
            + " UNION ALL SELECT 'Policy renewal', p.MembID, p.PoliNumb, p.RenewDate, p.SumAssu FROM NLPolicy p"
            + " UNION ALL SELECT 'PPF maturity', a.MembID, a.AccoNumb, a.MatuDate, NULL FROM PPFAccount a) e JOIN Members m ON m.MembID = e.MembID"
            + " WHERE e.EventDate IS NOT NULL AND " + QueryParameters.MemberFilter;

        private const string UnitsIn = "CASE WHEN t.TranType = 'B' THEN t.Units ELSE -t.Units END";

        private DataLib dataLibrary = null;
        private WMREOtherAssets report;

        /// <summary>
        /// Initializes a new instance of the <see cref="WMOtherAssetsReportDAL" /> class for one
        /// report.
        /// </summary>
        public WMOtherAssetsReportDAL(DataLib dataLib, WMREOtherAssets report)
        {
            this.dataLibrary = dataLib;
            this.report = report;
        }

        /// <summary>
        /// Runs the report's query and returns its rows as the one table of a data set.
        /// </summary>
        public DataSet ProcessReportData(ProcessParameters parameters)
        {
            DataSet reportData = new DataSet(report.ToString());
            DataTable table = null;
            try
            {
                (string name, string sql) = Query(parameters);
                table = dataLibrary.GetDataTable(sql, QueryParameters.From(parameters));
                table.TableName = name;
                reportData.Tables.Add(table);
                return reportData;
            }
            catch
            {
                throw;
            }
        }

        private (string, string) Query(ProcessParameters parameters)
        {
            switch (report)
            {
                case WMREOtherAssets.StockLedger:
                    // The balance runs over all of an account's transactions in the scrip, so
                    // those before StartDate count in it.
                    return ("StockLedger", "SELECT * FROM (SELECT d.DemaAccoID, d.DemaAccoNumb, m.MembID, m.FullName, s.ScriID, s.ScriFullName, t.TranID, t.ContNumb, t.TranType, t.TranDate,"
                        + " CASE WHEN t.TranType = 'B' THEN t.Units ELSE 0 END AS InUnits, CASE WHEN t.TranType = 'S' THEN t.Units ELSE 0 END AS OutUnits, t.Amount,"
                        + " SUM(" + UnitsIn + ") OVER (PARTITION BY d.DemaAccoID, s.ScriID ORDER BY t.TranDate, t.TranID) AS BalUnits"
                        + StockTransactions + " AND " + QueryParameters.Filter("t.TranDate", "EndDate", "<=") + ") ledger"
                        + " WHERE " + QueryParameters.Filter("ledger.TranDate", "StartDate", ">=") + " ORDER BY ledger.DemaAccoNumb, ledger.DemaAccoID, ledger.ScriFullName, ledger.TranDate, ledger.TranID");
                case WMREOtherAssets.StockCapitalGain:
                    if (parameters.Contains("IsInwardData") && Convert.ToString(parameters.Item("IsInwardData").Value) == "1")
                    {
                        return ("StockPurchaseData", "SELECT t.DemaAccoID, t.ScriID, t.TranDate, t.Units, COALESCE(t.adjUnits, 0) AS adjUnits, t.Amount, COALESCE(t.STT, 0) AS STT"
                            + " FROM StockTransaction t WHERE t.TranType = 'B' AND t.DemaAccoID = @DemaAccoID ORDER BY t.TranDate, t.TranID");
                    }
                    // All sales up to EndDate, grouped by account: the report matches them to
                    // purchase lots in turn and keeps those from StartDate on. The purchase
                    // columns stay empty until a lot is matched.
                    return ("StockCapitalGainsTable", "SELECT t.TranID, m.MembID, m.ShorName, m.GrouID, g.GrouCode, g.GrouName, d.DemaAccoID, d.DemaAccoNumb, t.TranDate AS RedeemDate, t.Amount AS RedeemAmount,"
                        + " t.Units AS RedeemUnits, t.Amount / NULLIF(t.Units, 0) AS SaleRate, NULL::timestamp AS PurcDate, NULL::numeric AS Amount, NULL::numeric AS PurcUnit, NULL::numeric AS PurcRate,"
                        + " NULL::numeric AS LongTerm, NULL::numeric AS ShortTerm, s.ScriID, s.ScriFullName, COALESCE(t.STT, 0) AS STT, NULL::int AS Days,"
                        + " m.MembInde, m.landLine, m.Mobile, m.ConsAddr, m.BusiEmai, COALESCE(t.Brokerage, 0) AS RedeemBrokerage"
                        + StockJoins + " LEFT JOIN Groups g ON g.GrouID = m.GrouID" + StockFilter + " AND t.TranType = 'S' AND " + QueryParameters.Filter("t.TranDate", "EndDate", "<=")
                        + " ORDER BY m.MembInde, m.MembID, d.DemaAccoID, s.ScriID, t.TranDate, t.TranID");
                case WMREOtherAssets.StockPortfolioValuation:
                    // The units held on EndDate, at the scrip's latest price on or before it.
                    return ("StockPortfolioValuation", "SELECT h.*, p.Price, p.PricDate, ROUND(h.Units * p.Price, 2) AS MarketValue"
                        + " FROM (SELECT m.MembID, m.FullName, d.DemaAccoID, d.DemaAccoNumb, s.ScriID, s.ScriFullName, SUM(" + UnitsIn + ") AS Units"
                        + StockTransactions + " AND " + QueryParameters.Filter("t.TranDate", "EndDate", "<=")
                        + " GROUP BY m.MembID, m.FullName, d.DemaAccoID, d.DemaAccoNumb, s.ScriID, s.ScriFullName HAVING SUM(" + UnitsIn + ") <> 0) h"
                        + " LEFT JOIN LATERAL (SELECT x.Price, x.PricDate FROM ScripPrices x WHERE x.ScriID = h.ScriID AND " + QueryParameters.Filter("x.PricDate", "EndDate", "<=")
                        + " ORDER BY x.PricDate DESC LIMIT 1) p ON true ORDER BY h.FullName, h.MembID, h.DemaAccoNumb, h.ScriFullName");
                case WMREOtherAssets.BULLIONTRANSACTIONREPORT:
                    return ("BullionTransaction", "SELECT b.*, m.FullName FROM (SELECT 'P' AS TranType, BullID AS TranID, MembID, Metal, BillNumb, PurcDate AS TranDate, Quantity, Rate, Amount FROM Bullion"
                        + " UNION ALL SELECT 'S', BullSaleID, MembID, Metal, BillNumb, SaleDate, Quantity, Rate, Amount FROM BullionSale) b JOIN Members m ON m.MembID = b.MembID"
                        + " WHERE " + QueryParameters.MemberFilter + " AND " + QueryParameters.DateFilter("b.TranDate") + " ORDER BY m.FullName, b.TranDate, b.TranType, b.TranID");
                case WMREOtherAssets.Private_Equity_Porfolio_Valuation_OpeninReport:
                    return ("PrivateEquityValuation", "SELECT p.PrivEquiID, m.MembID, m.FullName, p.CompName,"
                        + " (SELECT COALESCE(SUM(d.Amount), 0) FROM PrivateEquityDetail d WHERE d.PrivEquiID = p.PrivEquiID AND d.TranType = 'I') AS InveAmount, p.CurrValue, p.ValuDate"
                        + " FROM PrivateEquity p JOIN Members m ON m.MembID = p.MembID WHERE " + QueryParameters.MemberFilter + " ORDER BY m.FullName, p.CompName, p.PrivEquiID");
                case WMREOtherAssets.FixedTermInvestment:
                    return ("FixedTermInvestment", "SELECT f.FixeTermID, m.MembID, m.FullName, f.InveID, f.RefeNumb, f.Amount, f.InteRate, f.ScheType, f.InveScheType, f.IntallmentAmount,"
                        // The report counts no instalments for DepoFreq '0', which a deposit with none gets.
                        + " COALESCE(f.DepoFreq, '0') AS DepoFreq,"
                        + " f.InveDate AS \"Invested On\", f.MatuDate AS \"Maturity Date\", f.PaidUpto FROM FixedTerm f JOIN Members m ON m.MembID = f.MembID"
                        + " WHERE " + QueryParameters.MemberFilter + " AND " + QueryParameters.DateFilter("f.InveDate") + " ORDER BY m.FullName, f.InveDate, f.FixeTermID");
                case WMREOtherAssets.FTInvestmentMaturity:
                    return ("FTInvestmentMaturity", TableViewDAL.FixedTermMaturities + " ORDER BY f.MatuDate, f.FixeTermID");
                case WMREOtherAssets.NL_Policy_Details_OpeninReport:
                    return ("NLPolicyDetails", NLDAL.PolicyRows);
                case WMREOtherAssets.Outstanding_Event_Details_OpeninReport:
                    return ("OutstandingEvents", Events + " AND e.EventDate >= CURRENT_DATE ORDER BY e.EventDate, m.FullName, e.RecoNumb");
                case WMREOtherAssets.Portfolio_Event_Details_OpeninReport:
                    return ("PortfolioEvents", Events + " AND " + QueryParameters.DateFilter("e.EventDate") + " ORDER BY e.EventDate, m.FullName, e.RecoNumb");
                case WMREOtherAssets.PPF_Challan_Reports:
                    // A challan is the slip a deposit is paid in with, listing its instruments.
                    return ("PPFChallan", NLDAL.PPFTransactionInstruments + " AND t.TranType = 'D' ORDER BY t.PPFTranID, d.PPFTranDetaID");
                case WMREOtherAssets.PPF_Passbook_Reports:
                    // The balance runs over all of an account's transactions, so those before
                    // StartDate count in it, and no PPFTranID narrows it.
                    return ("PPFPassbook", "SELECT * FROM (SELECT a.PPFAccoID, a.AccoNumb, m.FullName, t.PPFTranID, t.RefeNumb, t.TranDate, t.TranType,"
                        + " CASE WHEN t.TranType = 'W' THEN 0 ELSE t.Amount END AS Credit, CASE WHEN t.TranType = 'W' THEN t.Amount ELSE 0 END AS Debit,"
                        + " SUM(" + NLDAL.PPFSignedAmount + ") OVER (PARTITION BY a.PPFAccoID ORDER BY t.TranDate, t.PPFTranID) AS Balance"
                        + NLDAL.PPFJoins + NLDAL.PPFAccountFilter + " AND " + QueryParameters.Filter("t.TranDate", "EndDate", "<=") + ") passbook"
                        + " WHERE " + QueryParameters.Filter("passbook.TranDate", "StartDate", ">=") + " ORDER BY passbook.AccoNumb, passbook.PPFAccoID, passbook.TranDate, passbook.PPFTranID");
                default:
                    throw new NotSupportedException("The report " + report + " is not served.");
            }
        }
    }
}
