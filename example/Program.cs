// Saves a fixed-term deposit through FixedTermBL in the database that BRALERIO_CONNECTION names,
// reads it back, asks CheckDuplicate and prints what came back. Run: scripts/with-db dotnet run --project example
using System;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BL.VMGold.WM;

DataLib dataLib = new DataLib();

// Members are kept by another part of the program; the example adds one with plain SQL.
int membID = (int)dataLib.ExecuteScalar("INSERT INTO Members (ShorName, FullName) VALUES ('ARAO', 'Asha Rao') RETURNING MembID");

FixedTermBL fixedTerm = new FixedTermBL(dataLib);
DataRow deposit = fixedTerm.GetMasterRow(0);
deposit["MembID"] = membID;
deposit["InveID"] = 7;
deposit["RefeNumb"] = "FD-2026-0042";
deposit["ScheType"] = 2;
deposit["Amount"] = 12000m;
deposit["InteRate"] = 7.25m;
deposit["IntallmentAmount"] = 1000m;
deposit["DepoFreq"] = "M";
deposit["InveDate"] = new DateTime(2026, 1, 15);
deposit["MatuDate"] = new DateTime(2026, 12, 15);
deposit["PaidUpto"] = new DateTime(2026, 3, 15);

DataSet detail = fixedTerm.GetDetailData(0);
foreach (int month in new[] { 1, 2, 3 })
{
    DataRow instalment = detail.Tables["FixedTermDetail"].NewRow();
    instalment["TranDate"] = new DateTime(2026, month, 15);
    instalment["TranType"] = "P";
    instalment["Amount"] = 1000m;
    detail.Tables["FixedTermDetail"].Rows.Add(instalment);
}

Console.WriteLine("Saved: " + fixedTerm.SaveMasterDetail(deposit, detail));
int key = Convert.ToInt32(deposit["FixeTermID"]);

DataRow saved = fixedTerm.GetMasterRow(key);
Console.WriteLine("Deposit " + key + ":");
foreach (DataColumn column in saved.Table.Columns)
{
    Console.WriteLine("  " + column.ColumnName + " = " + saved[column]);
}
Console.WriteLine("Instalments:");
foreach (DataRow row in fixedTerm.GetDetailData(key).Tables["FixedTermDetail"].Rows)
{
    Console.WriteLine("  " + ((DateTime)row["TranDate"]).ToString("yyyy-MM-dd") + " " + row["TranType"] + " " + row["Amount"]);
}
Console.WriteLine("CheckDuplicate(7, FD-2026-0042): " + fixedTerm.CheckDuplicate(7, "FD-2026-0042"));
Console.WriteLine("CheckDuplicate(7, FD-2026-0043): " + fixedTerm.CheckDuplicate(7, "FD-2026-0043"));
