/*
 * Saves, reads back, checks and deletes PPF accounts and transactions, and gives the other PPF
 * tests their helpers. SaveAccount opens each account on a new member. NewTransaction builds an
 * unsaved 150000 deposit for an account, and AddInstrument adds a cheque row to a detail set taken
 * from GetDetailData. SaveMasterDetail saves a transaction together with its cheques. A later save
 * of a changed detail set removes and adds rows to match it.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BL.VMGold.WM;
using Bralerio.AppServices.BusinessLogic.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class PPFTests
    {
        internal static DataRow SaveAccount(string accountNumber)
        {
            PPFAccountBL accounts = new PPFAccountBL(new DataLib());
            // GetMasterRow(0) gives a blank row. Saving it with the empty detail set from
            // GetDetailData(0) fills PPFAccoID into the returned row.
            DataRow account = accounts.GetMasterRow(0);
            // Each account gets its own new member, named after the account number.
            account["MembID"] = Database.AddMember("PPF " + accountNumber);
            account["AccoNumb"] = accountNumber;
            account["OpenDate"] = new DateTime(2020, 4, 10);
            account["MatuDate"] = new DateTime(2036, 3, 31);
            Assert.True(accounts.SaveMasterDetail(account, accounts.GetDetailData(0)));
            return account;
        }

        internal static DataRow NewTransaction(object accountKey, string referenceNumber)
        {
            // The transaction is dated 5 Apr 2026 and typed D. Callers such as
            // PPFReportTests.SaveTransaction override its type, date and amount.
            DataRow deposit = new PPFTransactionBL(new DataLib()).GetMasterRow(0);
            deposit["PPFAccoID"] = accountKey;
            deposit["RefeNumb"] = referenceNumber;
            deposit["TranDate"] = new DateTime(2026, 4, 5);
            deposit["TranType"] = "D";
            deposit["Amount"] = 150000m;
            return deposit;
        }

        internal static void AddInstrument(DataSet detail, string number, decimal amount)
        {
            DataRow cheque = detail.Tables["PPFTransactionDetail"].NewRow();
            // Every instrument added here has PaymMode Q.
            cheque["PaymMode"] = "Q";
            cheque["InstNumb"] = number;
            cheque["Amount"] = amount;
            detail.Tables["PPFTransactionDetail"].Rows.Add(cheque);
        }

        [Fact]
        public void AccountIsSavedReadBackAndDeleted()
        {
            PPFAccountBL accounts = new PPFAccountBL(new DataLib());
            object key = SaveAccount("PPF-ACCOUNT")["PPFAccoID"];

            DataRow saved = accounts.GetMasterRow(key);
            Assert.Equal("PPF-ACCOUNT", saved["AccoNumb"]);
            Assert.Equal(new DateTime(2036, 3, 31), saved["MatuDate"]);
            Assert.True(accounts.DeleteMasterDetail(key));
            // After the delete, GetMasterRow returns a blank row with PPFAccoID DBNull, not null.
            Assert.Equal(DBNull.Value, accounts.GetMasterRow(key)["PPFAccoID"]);
        }

        [Fact]
        public void IsDuplicateAccountAnswersWhetherAnotherAccountHoldsTheNumber()
        {
            PPFDupAccountBL duplicates = new PPFDupAccountBL(new DataLib());
            DataRow saved = SaveAccount("PPF-DUPLICATE");
            DataRow another = new PPFAccountBL(new DataLib()).GetMasterRow(0);

            another["AccoNumb"] = "PPF-DUPLICATE";
            // An unsaved row with a number already held by a saved account counts as a duplicate.
            Assert.True(duplicates.IsDuplicateAccount(another));
            // The saved account itself is not counted as a duplicate of its own number.
            Assert.False(duplicates.IsDuplicateAccount(saved));
            another["AccoNumb"] = "PPF-DUPLICATE-NEW";
            Assert.False(duplicates.IsDuplicateAccount(another));
        }

        [Fact]
        public void TransactionIsSavedReadBackAndDeleted()
        {
            PPFTransactionBL transactions = new PPFTransactionBL(new DataLib());
            DataRow deposit = NewTransaction(SaveAccount("PPF-DEPOSIT")["PPFAccoID"], "CH-DEPOSIT");
            DataSet detail = transactions.GetDetailData(0);
            AddInstrument(detail, "000123", 150000m);

            Assert.True(transactions.SaveMasterDetail(deposit, detail));

            object key = deposit["PPFTranID"];
            Assert.Equal(150000m, transactions.GetMasterRow(key)["Amount"]);
            DataRow cheque = Assert.Single(transactions.GetDetailData(key).Tables["PPFTransactionDetail"].Rows.Cast<DataRow>());
            Assert.Equal("000123", cheque["InstNumb"]);
            Assert.True(transactions.DeleteMasterDetail(key));
            // Deleting the transaction also removes its cheque rows.
            Assert.Empty(transactions.GetDetailData(key).Tables["PPFTransactionDetail"].Rows);
        }

        [Fact]
        public void UpdateOfATransactionReplacesItsDetailRows()
        {
            PPFTransactionBL transactions = new PPFTransactionBL(new DataLib());
            DataRow deposit = NewTransaction(SaveAccount("PPF-UPD")["PPFAccoID"], "CH-UPD");
            DataSet detail = transactions.GetDetailData(0);
            AddInstrument(detail, "A1", 100000m);
            AddInstrument(detail, "A2", 50000m);
            Assert.True(transactions.SaveMasterDetail(deposit, detail));
            object key = deposit["PPFTranID"];

            DataRow saved = transactions.GetMasterRow(key);
            saved["Amount"] = 120000m;
            detail = transactions.GetDetailData(key);
            // Rows[0] is A1, the first cheque added. Delete marks it for removal on the next save.
            detail.Tables["PPFTransactionDetail"].Rows[0].Delete();
            AddInstrument(detail, "B1", 70000m);
            Assert.True(transactions.SaveMasterDetail(saved, detail));

            Assert.Equal(120000m, transactions.GetMasterRow(key)["Amount"]);
            // A2 stays and B1 is added, and 50000 + 70000 = 120000, the new transaction amount.
            Assert.Equal(new[] { "A2", "B1" }, transactions.GetDetailData(key).Tables["PPFTransactionDetail"].Rows.Cast<DataRow>().Select(row => (string)row["InstNumb"]));
        }
    }
}
