/*
 * Saves, reads back, finds and deletes fixed-term deposits through FixedTermBL, and gives other
 * test classes the SaveDeposit helper. A new deposit starts as the blank row that GetMasterRow(0)
 * returns. SaveMasterDetail writes the generated FixeTermID back into that row, and later calls
 * use it as the key. After a delete, or for a key with no record, GetMasterRow still returns a row
 * with FixeTermID DBNull, and GetDetailData returns an empty FixedTermDetail table. A save that
 * fails throws and leaves the row unsaved, so the same row and detail can be saved again.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using Npgsql;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BL.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class FixedTermTests
    {
        /// <summary>
        /// GetMasterRow(0) gives an unsaved row with the table's columns. A null maturity is
        /// written as DBNull, the DataRow form of an empty column.
        /// </summary>
        private static DataRow NewDeposit(int member, int investment, string reference, decimal amount, decimal rate, DateTime invested, DateTime? matures)
        {
            DataRow deposit = new FixedTermBL(new DataLib()).GetMasterRow(0);
            deposit["MembID"] = member;
            deposit["InveID"] = investment;
            deposit["RefeNumb"] = reference;
            deposit["Amount"] = amount;
            deposit["InteRate"] = rate;
            deposit["InveDate"] = invested;
            deposit["MatuDate"] = (object)matures ?? DBNull.Value;
            return deposit;
        }

        /// <summary>
        /// Saves with a null detail set, so the deposit has no FixedTermDetail rows. The row
        /// returned carries its new FixeTermID.
        /// </summary>
        internal static DataRow SaveDeposit(int member, int investment, string reference, decimal amount, decimal rate, DateTime invested, DateTime? matures)
        {
            DataRow deposit = NewDeposit(member, investment, reference, amount, rate, invested, matures);
            Assert.True(new FixedTermBL(new DataLib()).SaveMasterDetail(deposit, null));
            return deposit;
        }

        [Fact]
        public void DepositIsSavedReadBackFoundAsDuplicateAndDeleted()
        {
            FixedTermBL fixedTerm = new FixedTermBL(new DataLib());
            DataRow deposit = NewDeposit(Database.AddMember("FT1"), 11, "FT1-001", 50000m, 7m, new DateTime(2026, 2, 1), new DateTime(2027, 2, 1));
            // GetDetailData(0) gives the empty detail set that the new interest row is added to.
            DataSet detail = fixedTerm.GetDetailData(0);
            DataRow interest = detail.Tables["FixedTermDetail"].NewRow();
            interest["TranDate"] = new DateTime(2026, 8, 1);
            interest["TranType"] = "I";
            interest["Amount"] = 1800m;
            detail.Tables["FixedTermDetail"].Rows.Add(interest);

            Assert.True(fixedTerm.SaveMasterDetail(deposit, detail));

            object key = deposit["FixeTermID"];
            DataRow saved = fixedTerm.GetMasterRow(key);
            Assert.Equal("FT1-001", saved["RefeNumb"]);
            Assert.Equal(50000m, saved["Amount"]);
            Assert.Equal(new DateTime(2027, 2, 1), saved["MatuDate"]);
            DataRow payment = Assert.Single(fixedTerm.GetDetailData(key).Tables["FixedTermDetail"].Rows.Cast<DataRow>());
            Assert.Equal(1800m, payment["Amount"]);
            // CheckDuplicate takes the investment and the reference together. It is true while the
            // saved deposit exists and false once it is deleted.
            Assert.True(fixedTerm.CheckDuplicate(11, "FT1-001"));

            Assert.True(fixedTerm.DeleteMasterDetail(key));
            Assert.Equal(DBNull.Value, fixedTerm.GetMasterRow(key)["FixeTermID"]);
            Assert.Empty(fixedTerm.GetDetailData(key).Tables["FixedTermDetail"].Rows);
            Assert.False(fixedTerm.CheckDuplicate(11, "FT1-001"));
        }

        [Fact]
        public void FailedSaveLeavesTheRowNewSoItsRetryIsSaved()
        {
            FixedTermBL fixedTerm = new FixedTermBL(new DataLib());
            DataRow deposit = NewDeposit(Database.AddMember("FT3"), 11, "FT3-001", 20000m, 7m, new DateTime(2026, 3, 1), null);
            DataSet detail = fixedTerm.GetDetailData(0);
            // The payment is left without a TranType, and the database rejects the save with a
            // PostgresException.
            DataRow payment = detail.Tables["FixedTermDetail"].Rows.Add();
            payment["TranDate"] = new DateTime(2026, 4, 1);
            payment["Amount"] = 500m;

            Assert.Throws<PostgresException>(() => fixedTerm.SaveMasterDetail(deposit, detail));
            // The failed save left FixeTermID as DBNull, so the retry below still treats the
            // deposit as new.
            Assert.Equal(DBNull.Value, deposit["FixeTermID"]);

            payment["TranType"] = "P";
            Assert.True(fixedTerm.SaveMasterDetail(deposit, detail));
            Assert.Equal("FT3-001", fixedTerm.GetMasterRow(deposit["FixeTermID"])["RefeNumb"]);
            // A single detail row after the retry shows that the failed attempt left no detail
            // behind.
            Assert.Single(fixedTerm.GetDetailData(deposit["FixeTermID"]).Tables["FixedTermDetail"].Rows);
        }

        [Fact]
        public void UnknownKeyIsNotDeletedAndNewReferenceIsNoDuplicate()
        {
            FixedTermBL fixedTerm = new FixedTermBL(new DataLib());

            // Deleting a key with no record returns false rather than throwing.
            Assert.False(fixedTerm.DeleteMasterDetail(-1));
            Assert.False(fixedTerm.CheckDuplicate(11, "FT2-NEW"));
        }
    }
}
