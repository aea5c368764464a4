/*
 * Checks the PPF reports: the challan of one deposit, the passbook's running balance, the maturity
 * report with its count and page, and the transaction report. Accounts come from
 * PPFTests.SaveAccount, which opens each one on a new member with maturity on 31 Mar 2036.
 * SaveTransaction adds transactions to an account, with optional cheque rows. The challan's
 * ProcessData yields DataMember items whose ReportName and DataSource are read. The transaction
 * report's ProcessData takes DBParameters and returns the instrument table directly.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using Bralerio.AppServices.BusinessLogic.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class PPFReportTests
    {
        /// <summary>
        /// Saves a transaction of the account, paid with cheques of the amounts given.
        /// </summary>
        private static object SaveTransaction(object account, string reference, string type, DateTime date, decimal amount, params decimal[] cheques)
        {
            // Starts from PPFTests.NewTransaction and overrides its type, date and amount.
            PPFTransactionBL transactions = new PPFTransactionBL(new DataLib());
            DataRow transaction = PPFTests.NewTransaction(account, reference);
            transaction["TranType"] = type;
            transaction["TranDate"] = date;
            transaction["Amount"] = amount;
            DataSet detail = transactions.GetDetailData(0);
            foreach (decimal cheque in cheques)
            {
                // Each cheque is numbered as the reference and its amount, such as
                // CH-CHALLAN-1000, so the numbers differ within one transaction.
                PPFTests.AddInstrument(detail, reference + "-" + cheque, cheque);
            }
            Assert.True(transactions.SaveMasterDetail(transaction, detail));
            // SaveMasterDetail has filled the new PPFTranID into the row, and that value is
            // returned as the key.
            return transaction["PPFTranID"];
        }

        [Fact]
        public void ChallanListsTheDepositsInstrumentsAndAnUnknownDepositHasNone()
        {
            PPFChallanReportBL challans = new PPFChallanReportBL(new DataLib());
            object deposit = SaveTransaction(PPFTests.SaveAccount("PPF-CHALLAN")["PPFAccoID"], "CH-CHALLAN", "D", new DateTime(2026, 4, 5), 1500m, 1000m, 500m);

            // A known deposit yields one DataMember named MainReport, and its first table holds
            // the two cheques in the order they were added.
            DataMember challan = Assert.Single(challans.ProcessData(Database.Parameters(("PPFTranID", deposit))));
            Assert.Equal(new object[] { 1000m, 500m }, challan.DataSource.Tables[0].Rows.Cast<DataRow>().Select(row => row["InstAmount"]));
            Assert.Equal("MainReport", challan.ReportName);
            // An unknown PPFTranID still yields one DataMember, but with no report name and an
            // empty table.
            DataMember none = Assert.Single(challans.ProcessData(Database.Parameters(("PPFTranID", -1))));
            Assert.Null(none.ReportName);
            Assert.Empty(none.DataSource.Tables[0].Rows);
        }

        [Fact]
        public void PassbookRunsTheBalanceFromTheFirstTransaction()
        {
            object account = PPFTests.SaveAccount("PPF-PASSBOOK")["PPFAccoID"];
            SaveTransaction(account, "PB-1", "D", new DateTime(2026, 1, 1), 1000m);
            SaveTransaction(account, "PB-2", "W", new DateTime(2026, 2, 1), 300m);
            object interest = SaveTransaction(account, "PB-3", "I", new DateTime(2026, 3, 31), 50m);

            // Starting on 1 Feb drops the January deposit row but keeps its 1000 in the balance:
            // 1000 - 300 = 700 after the withdrawal, then 700 + 50 = 750 after the interest.
            DataTable passbook = Database.Report(new PPFPassbookReportBL(new DataLib()).ProcessData(Database.Parameters(("PPFAccoID", account),
                ("StartDate", new DateTime(2026, 2, 1)))));
            // Adding the interest transaction's PPFTranID leaves the same two rows and the same
            // balances.
            DataTable withTransaction = Database.Report(new PPFPassbookReportBL(new DataLib()).ProcessData(Database.Parameters(("PPFAccoID", account),
                ("StartDate", new DateTime(2026, 2, 1)), ("PPFTranID", interest))));

            Assert.Equal(new object[] { 700m, 750m }, passbook.Rows.Cast<DataRow>().Select(row => row["Balance"]));
            Assert.Equal(new object[] { 700m, 750m }, withTransaction.Rows.Cast<DataRow>().Select(row => row["Balance"]));
        }

        [Fact]
        public void MaturityReportListsCountsAndPagesTheAccountsMaturingInTheRange()
        {
            PPFAccountMaturityReportBL maturities = new PPFAccountMaturityReportBL(new DataLib());
            DataRow account = PPFTests.SaveAccount("PPF-MATURITY");
            SaveTransaction(account["PPFAccoID"], "MT-MATURITY", "D", new DateTime(2026, 4, 5), 1500m);
            object member = account["MembID"];

            // The account matures on 31 Mar 2036, inside the 2036 range, and its balance is the
            // single 1500 deposit.
            Assert.Equal(1500m, Assert.Single(maturities.GetPPFAccountMaturityReportDetails(Database.DBParameters(("MembID", member),
                ("StartDate", new DateTime(2036, 1, 1)), ("EndDate", new DateTime(2036, 12, 31)))).Rows.Cast<DataRow>())["Balance"]);
            // With StartDate after the maturity and no EndDate, the report is empty.
            Assert.Empty(maturities.GetPPFAccountMaturityReportDetails(Database.DBParameters(("MembID", member), ("StartDate", new DateTime(2037, 1, 1)))).Rows);
            Assert.Equal("MT-MATURITY", Assert.Single(maturities.GetPPFAccountMaturityDetails(Database.DBParameters(("MembID", member))).Rows.Cast<DataRow>())["RefeNumb"]);

            Bralerio.Shared.DBParameters view = Database.DBParameters(("CurrentPage", 1), ("FilterCriteriaTable", Database.FilterCriteria(("MembID", "=", member))),
                ("IsStructureOnly", false), ("OrderByColumn", "MatuDate"), ("OrderBy", "ASC"));
            // The page's first column is named Column1, and the count below agrees with the one
            // row on the page.
            DataRow row = Assert.Single(maturities.GetData(view).Rows.Cast<DataRow>());
            Assert.Equal(("Column1", "PPF-MATURITY"), (row.Table.Columns[0].ColumnName, (string)row["AccoNumb"]));
            Assert.Equal(1, maturities.GetPPFAccountMaturityRecordCount(view));
        }

        [Fact]
        public void TransactionReportGivesTheAccountsTransactionsAndTheirInstruments()
        {
            PPFTransactionReportBL report = new PPFTransactionReportBL(new DataLib());
            object account = PPFTests.SaveAccount("PPF-TRANSACTION")["PPFAccoID"];
            SaveTransaction(account, "TR-TRANSACTION", "D", new DateTime(2026, 4, 5), 1500m, 1000m, 500m);

            Assert.Equal("TR-TRANSACTION", Assert.Single(report.GetPPFTransaction(Database.DBParameters(("PPFAccoID", account))).Rows.Cast<DataRow>())["RefeNumb"]);
            // The two detail rows are the two cheques of the one transaction.
            Assert.Equal(2, report.GetPPFDetailTrans(Database.DBParameters(("PPFAccoID", account))).Rows.Count);
            Assert.Equal(new object[] { 1000m, 500m }, report.ProcessData(Database.DBParameters(("PPFAccoID", account))).Rows.Cast<DataRow>().Select(row => row["InstAmount"]));
        }
    }
}
