/*
 * Tests that bullion purchase and sale bills go through BullionBL and BullionSaleBL to the
 * database named by BRALERIO_CONNECTION and come back unchanged. Each test takes the blank row
 * GetMasterRow gives for key 0, fills it, saves it, and reads it back by the key the save wrote
 * into the row. SaveBill lets other tests add a bill for a member they have already made.
 */
using System;
using System.Data;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BusinessLogic.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class BullionTests
    {
        internal static void SaveBill(int member, bool sale, string number, DateTime date, decimal quantity, decimal rate)
        {
            BullionBL purchases = new BullionBL(new DataLib());
            BullionSaleBL sales = new BullionSaleBL(new DataLib());
            DataRow bill = sale ? sales.GetMasterRow(0) : purchases.GetMasterRow(0);
            bill["MembID"] = member;
            bill["Metal"] = "S";
            bill["BillNumb"] = number;
            // Purchase bills keep their date in PurcDate and sale bills in SaleDate, so the column
            // follows the same flag as the BL chosen above.
            bill[sale ? "SaleDate" : "PurcDate"] = date;
            bill["Quantity"] = quantity;
            bill["Rate"] = rate;
            bill["Amount"] = quantity * rate;
            Assert.True(sale ? sales.SaveMasterDetail(bill, null) : purchases.SaveMasterDetail(bill, null));
        }

        private static void Fill(DataRow bill, string number, decimal quantity, decimal rate)
        {
            // Each bill gets a fresh member named after its bill number, and metal G, where
            // SaveBill uses S.
            bill["MembID"] = Database.AddMember("Bullion " + number);
            bill["Metal"] = "G";
            bill["BillNumb"] = number;
            bill["Quantity"] = quantity;
            bill["Rate"] = rate;
            bill["Amount"] = quantity * rate;
        }

        [Fact]
        public void PurchaseIsSavedReadBackAndDeleted()
        {
            BullionBL purchases = new BullionBL(new DataLib());
            DataRow purchase = purchases.GetMasterRow(0);
            Fill(purchase, "BP-PURCHASE", 100m, 7200m);
            purchase["PurcDate"] = new DateTime(2026, 5, 2);

            Assert.True(purchases.SaveMasterDetail(purchase, purchases.GetDetailData(0)));

            object key = purchase["BullID"];
            // Fill set Amount to 100 × 7200 = 720000, and it is read back as stored.
            Assert.Equal(720000m, purchases.GetMasterRow(key)["Amount"]);
            Assert.True(purchases.DeleteMasterDetail(key));
            // After the delete the key no longer holds a record, so GetMasterRow gives a blank row
            // whose BullID is DBNull.
            Assert.Equal(DBNull.Value, purchases.GetMasterRow(key)["BullID"]);
        }

        [Fact]
        public void SaleIsSavedAndReadBack()
        {
            BullionSaleBL sales = new BullionSaleBL(new DataLib());
            DataRow sale = sales.GetMasterRow(0);
            Fill(sale, "BS-SALE", 40m, 7600m);
            sale["SaleDate"] = new DateTime(2026, 9, 14);

            Assert.True(sales.SaveMasterDetail(sale, sales.GetDetailData(0)));

            DataRow saved = sales.GetMasterRow(sale["BullSaleID"]);
            Assert.Equal("BS-SALE", saved["BillNumb"]);
            // 40 × 7600 = 304000, the Amount that Fill wrote.
            Assert.Equal(304000m, saved["Amount"]);
        }
    }
}
