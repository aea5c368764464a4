/*
 * Builds a stock capital gains report by matching each sale row against the oldest open purchase
 * lots for the same demat account and scrip. Sales come from the report data layer. Purchase lots
 * come from the same data-access object, requested with an inward-data flag, and are kept in
 * memory with a running balance, so consecutive sales on one member and account draw down shared
 * lots. Each matched slice becomes a report row with prorated amounts, holding days and a gain
 * booked as long or short term. Only rows redeemed on or after the StartDate parameter are
 * returned, sorted for the report.
 */
using System;
using System.Data;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using Bralerio.Shared.VMGold.WM;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class StockCapitalGainsBL
    {
        /// <summary>
        /// The data library from construction, passed to the factory in CreateDALInstance.
        /// </summary>
        DataLib dataLibrary = null;

        public StockCapitalGainsBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// Gets the data-access object for the stock capital gain report. ProcessData uses this one
        /// object for both the sale query and the purchase-lot query.
        /// </summary>
        private IProcessReportData CreateDALInstance()
        {
            IProcessReportData objReportDAL = null;
            WMOtherAssestsReportDALFactory objDALfactory = null;

            try
            {
                objDALfactory = new WMOtherAssestsReportDALFactory(dataLibrary);
                objReportDAL = objDALfactory.GetWMOtherAssestsDAL(WMREOtherAssets.StockCapitalGain);
            }
            catch
            {
                throw;
            }
            return objReportDAL;
        }
        public DataMembers ProcessData(ProcessParameters parameters)
        {
            DataMembers objDms = null;
            DataMember objDm = null;
            IProcessReportData objReportDAL = null;
            DataSet objDSReport = null;
            DataTable objDTCap = null;
            // Member and demat account of the previous sale row. They start at 0 and decide when
            // purchase lots must be fetched again.
            int intDemaAccoID = 0;
            int intMembID = 0;
            Decimal decTotalSTT = 0;
            Decimal decTotalUnits = 0;
            Decimal decPurcRate = 0;

            DataRow[] dataRows;
            DataRow[] drNewrow;

            // When true, the first matched lot fills the row already created for the current sale
            // instead of a new one. It is set at the end of each sale and cleared after a matched
            // row is added, unless the loop breaks first.
            bool blnReuseSaleRow = false;
            DateTime dtConsDate = new DateTime(1900, 01, 01);
            DateTime dtRedeDate = new DateTime(1900, 01, 01);
            DataRow drNew = null;
            Decimal decMatchedSTT = 0;
            Decimal decAmount = 0;
            ProcessParameters paraParameters;
            DataSet objDSPurchases = null;
            DataTable objDTPurchases = null;
            Decimal decAdjUnits;
            Decimal decRemainingUnits = 0;
            Decimal decSalRate = 0;
            TimeSpan tsDays;
            Decimal decLongShortTerm;
            Boolean blnRestricted = false;
            DataSet dsReportdata = null;

            try
            {
                objDms = new DataMembers();
                objDm = new DataMember();
                objReportDAL = CreateDALInstance();
                objDSReport = objReportDAL.ProcessReportData(parameters);

                // Clone copies the sales table's columns but no rows, so the output has the same
                // schema and column order as the source.
                objDTCap = objDSReport.Tables["StockCapitalGainsTable"].Clone();
                objDTCap.TableName = "StockCapitalGainsData";
                dsReportdata = new DataSet();

                foreach (DataRow drSale in objDSReport.Tables["StockCapitalGainsTable"].Rows)
                {
                    // STT and RedeemUnits arrive as text or null; an empty value counts as zero. A
                    // zero RedeemUnits gives a zero sale rate and matches no purchase lot.
                    decTotalSTT = String.IsNullOrEmpty(drSale["STT"].ToString()) ? 0 : Convert.ToDecimal(drSale["STT"].ToString());
                    decTotalUnits = String.IsNullOrEmpty(drSale["RedeemUnits"].ToString()) ? 0 : Convert.ToDecimal(drSale["RedeemUnits"].ToString());

                    // The sale rate is RedeemAmount divided by RedeemUnits; the SaleRate column is
                    // only tested for null and is not used in the division. For example, 1500 over
                    // 150 units gives 10.
                    if(drSale["SaleRate"] ==DBNull.Value || decTotalUnits == 0)
                    {
                        decSalRate = 0;
                    }
                    else
                    {
                        decSalRate = (Convert.ToDecimal(drSale["RedeemAmount"]) / decTotalUnits );
                    }
                    
                    // This row is copied as-is from the sale. It is added unmatched at the end if
                    // no lot is matched, or the first matched lot overwrites its fields when rows
                    // are being reused.
                    drNew = objDTCap.NewRow();
                    drNew["TranID"] = drSale["TranID"];
                    drNew["MembID"] = drSale["MembID"];
                    drNew["ShorName"] = drSale["ShorName"];
                    drNew["GrouID"] = drSale["GrouID"];
                    drNew["GrouCode"] = drSale["GrouCode"];
                    drNew["GrouName"] = drSale["GrouName"];
                    drNew["DemaAccoID"] = drSale["DemaAccoID"];
                    drNew["DemaAccoNumb"] = drSale["DemaAccoNumb"];
                    drNew["RedeemDate"] = drSale["RedeemDate"];
                    drNew["RedeemAmount"] = drSale["RedeemAmount"];
                    drNew["RedeemUnits"] = drSale["RedeemUnits"];
                    drNew["SaleRate"] = drSale["SaleRate"];
                    drNew["PurcDate"] = drSale["PurcDate"];
                    drNew["Amount"] = drSale["Amount"];
                    drNew["PurcUnit"] = drSale["PurcUnit"];
                    drNew["PurcRate"] = drSale["PurcRate"];
                    drNew["LongTerm"] = drSale["LongTerm"];
                    drNew["ShortTerm"] = drSale["ShortTerm"];
                    drNew["ScriID"] = drSale["ScriID"];
                    drNew["ScriFullName"] = drSale["ScriFullName"];
                    drNew["STT"] = drSale["STT"];
                    drNew["Days"] = drSale["Days"];
                    drNew["MembInde"] = drSale["MembInde"];
                    drNew["landLine"] = drSale["landLine"];
                    drNew["Mobile"] = drSale["Mobile"];
                    drNew["ConsAddr"] = drSale["ConsAddr"];
                    drNew["BusiEmai"] = drSale["BusiEmai"];
                    drNew["RedeemBrokerage"] = drSale["RedeemBrokerage"];
                   
                    // Purchase lots are fetched only when the member or demat account differs from
                    // the previous sale, so in-memory lot balances carry over between adjacent
                    // sales of the same account. If sales for an account are not adjacent, a later
                    // fetch rebuilds the balances from the data source.
                    if (intMembID != Convert.ToInt32(drSale["MembID"]) || intDemaAccoID != Convert.ToInt32(drSale["DemaAccoID"]))
                    {
                        paraParameters = new ProcessParameters();
                        paraParameters.Add(new ProcessParameter("IsInwardData", "1"));
                        paraParameters.Add(new ProcessParameter("DemaAccoID", Convert.ToInt32(drSale["DemaAccoID"])));
                        objDSPurchases = objReportDAL.ProcessReportData(paraParameters);
                        objDTPurchases = objDSPurchases.Tables["StockPurchaseData"];
                        // BalUnits holds the units still open in each lot, starting at Units minus
                        // the adjUnits already recorded by the data source. Column lookup by name
                        // ignores case when only one column matches, so adjUnits and AdjUnits
                        // reach the same column.
                        objDTPurchases.Columns.Add("BalUnits", typeof(decimal));
                        foreach (DataRow dnrow in objDTPurchases.Rows)
                        {
                            dnrow["BalUnits"] = Convert.ToDecimal(dnrow["Units"]) - Convert.ToDecimal(dnrow["adjUnits"]);
                        }
                       
                    }
                    else
                    {
                        dataRows = objDTPurchases.Select("DemaAccoID = " + Convert.ToInt32(drSale["DemaAccoID"]));
                    }
                    // Per-sale totals are reset here. decRemainingUnits counts the units of this
                    // sale still to be matched against lots.
                    decAmount = 0;
                    decAdjUnits = 0;
                    decMatchedSTT = 0;
                    decRemainingUnits = decTotalUnits;

                    // Selects open lots for this account and scrip, oldest TranDate first, so
                    // sales consume purchases first-in first-out. Lots with no balance left are
                    // skipped.
                    dataRows = objDTPurchases.Select("DemaAccoID = " + Convert.ToInt32(drSale["DemaAccoID"]) + " AND  ScriID = " + Convert.ToInt32(drSale["ScriID"]) + " AND BalUnits > 0 ", "TranDate");
                    foreach (DataRow drow in dataRows)
                    {
                        blnRestricted = false;
                        decLongShortTerm = 0;
                        // A lot that covers the rest of the sale gives only the remaining units
                        // and ends matching for this sale. A smaller lot is used up completely and
                        // matching continues. Example: selling 150 units against lots of 100 then
                        // 200 takes 100 from the first, leaving 50, then 50 from the second, whose
                        // balance falls to 150.
                        if (Convert.ToDecimal(drow["BalUnits"]) >= decRemainingUnits)
                        {
                            decAdjUnits = decRemainingUnits;
                            drow["AdjUnits"] = decAdjUnits;
                            drow["BalUnits"] = Convert.ToDecimal(drow["BalUnits"]) - decAdjUnits;
                            objDTPurchases.AcceptChanges();
                            blnRestricted = true;
                        }
                        else
                        {
                            decAdjUnits = Convert.ToDecimal(drow["BalUnits"]);
                            drow["AdjUnits"] = decAdjUnits;
                            decRemainingUnits = decRemainingUnits - decAdjUnits;
                            drow["BalUnits"] = 0;
                        }

                        // The matched amount is zero only when the sale has no units left to
                        // match, such as a sale with zero RedeemUnits. In that case no row is
                        // written for the lot.
                        if (decAdjUnits != 0)
                        {
                            if (!blnReuseSaleRow)
                            {
                                drNew = objDTCap.NewRow();
                            }

                            dtConsDate = Convert.ToDateTime(Bralerio.Shared.DBLibrary.IsNull(drow["TranDate"], typeof(DateTime), new DateTime(1900, 01, 01)));
                            dtRedeDate = Convert.ToDateTime(Bralerio.Shared.DBLibrary.IsNull(drSale["RedeemDate"], typeof(DateTime), new DateTime(1900, 01, 01)));
                            // The purchase rate uses the lot's full Amount and Units, not its
                            // balance: a lot of 100 units bought for 800 gives 8.
                            decPurcRate = Convert.ToDecimal(drow["Amount"]) / Convert.ToDecimal(drow["Units"]);
                            drNew["TranID"] = drSale["TranID"];
                            drNew["MembID"] = drSale["MembID"];
                            drNew["ShorName"] = drSale["ShorName"];
                            drNew["GrouID"] = drSale["GrouID"];
                            drNew["GrouCode"] = drSale["GrouCode"];
                            drNew["GrouName"] = drSale["GrouName"];
                            drNew["DemaAccoID"] = drSale["DemaAccoID"];
                            drNew["DemaAccoNumb"] = drSale["DemaAccoNumb"];
                            drNew["RedeemDate"] = drSale["RedeemDate"];
                            // Sale and purchase values are prorated to the matched units: 50 units
                            // at a sale rate of 10 give 500.
                            drNew["RedeemAmount"] = decSalRate * decAdjUnits;
                            drNew["RedeemUnits"] = decAdjUnits;
                            drNew["SaleRate"] = decSalRate;
                            drNew["PurcDate"] = drow["TranDate"];
                            drNew["Amount"] = decPurcRate * decAdjUnits;
                            drNew["PurcUnit"] = decAdjUnits;
                            drNew["PurcRate"] = decPurcRate;
                            drNew["ScriID"] = drSale["ScriID"];
                            drNew["ScriFullName"] = drSale["ScriFullName"];
                            drNew["STT"] = drSale["STT"];
                            
                            drNew["MembInde"] = drSale["MembInde"];
                            drNew["landLine"] = drSale["landLine"];
                            drNew["Mobile"] = drSale["Mobile"];
                            drNew["ConsAddr"] = drSale["ConsAddr"];
                            drNew["BusiEmai"] = drSale["BusiEmai"];
                            drNew["RedeemBrokerage"] = drSale["RedeemBrokerage"];

                            tsDays = (dtRedeDate - dtConsDate);
                            drNew["Days"] = tsDays.Days;
                            // The gain per unit is sale rate minus purchase rate; multiplied by
                            // the matched units it gives the row's gain. For example, (10 − 8) ×
                            // 100 = 200, and (10 − 12) × 50 = −100 for a loss.
                            decAmount = decSalRate - decPurcRate;
                            decMatchedSTT = (((decTotalSTT / decTotalUnits) * decAdjUnits) + ((Convert.ToDecimal(drow["STT"])/ Convert.ToDecimal(drow["Units"])) * decAdjUnits) );


                            if(decAmount == 0)
                            {
                                decLongShortTerm = 0;
                            }
                            else
                            {
                                decLongShortTerm = decAmount * decAdjUnits;
                            }
                            tsDays = Convert.ToDateTime(drSale["RedeemDate"]).Subtract(Convert.ToDateTime(drow["TranDate"]));
                            // Holding days plus one above 365 books the gain as long term,
                            // otherwise short term; only one of the two columns is written here.
                            // Bought 1 January and sold 31 December of a non-leap year is 364
                            // days, 365 with the extra day, so short term; a sale one day later is
                            // long term.
                            if (tsDays.Days + 1 > 365)
                            {
                                drNew["LongTerm"] = decLongShortTerm;
                            }
                            else
                            {
                               
                                drNew["ShortTerm"] = decLongShortTerm;
                            }
                            // Writes one output row per matched lot. When the lot covered the rest
                            // of the sale, the loop stops so later lots keep their balance.
                            objDTCap.Rows.Add(drNew);

                            if(blnRestricted == true)
                            {
                                break;
                            }
                            blnReuseSaleRow = false;
                        }
                    }
                    // decAdjUnits still 0 means no lot was matched, so the sale is kept as a
                    // single unmatched row copied from the source.
                    if (decAdjUnits == 0)
                    {
                        objDTCap.Rows.Add(drNew);
                    }
                    // Remembered so the next sale can tell whether the cached lots still belong to
                    // the same member and account.
                    intDemaAccoID = Convert.ToInt32(drSale["DemaAccoID"]);
                    intMembID = Convert.ToInt32(drSale["MembID"]);
                    blnReuseSaleRow = true;

                }

                // All sales are matched first so that earlier sales use up their purchase lots;
                // only then are rows before StartDate dropped. The date goes into the filter
                // expression as dd-MMM-yyyy text. Rows are sorted by MembInde, DemaAccoID, ScriID
                // and RedeemDate.
                drNewrow = objDTCap.Select("RedeemDate >='" + Convert.ToDateTime(parameters.Item("StartDate").Value).ToString("dd-MMM-yyyy") + "'", "MembInde, DemaAccoID, ScriID, RedeemDate");

                DataTable objdt = objDTCap.Clone();
                foreach (DataRow dsrw in drNewrow)
                {
                    // A DataRow can belong to only one table, so the selected rows are copied by
                    // value, positions 0 to 27, into the clone instead of being added directly.
                    objdt.Rows.Add(new object[] { dsrw[0],dsrw[1],dsrw[2],dsrw[3],dsrw[4],dsrw[5],dsrw[6],dsrw[7],dsrw[8],dsrw[9],dsrw[10],dsrw[11],dsrw[12],dsrw[13],dsrw[14],dsrw[15],dsrw[16],dsrw[17],dsrw[18],dsrw[19],dsrw[20],dsrw[21],dsrw[22],dsrw[23],dsrw[24],dsrw[25],dsrw[26],dsrw[27]});
                }
                dsReportdata.Tables.Add(objdt);
                dsReportdata.DataSetName = "StockCapitalGains";

                // With no rows in range, no member is added and the caller gets an empty
                // collection.
                if (objDTCap.Rows.Count != 0 && objdt.Rows.Count != 0)
                {
                    objDm.DataSource = dsReportdata;
                    objDm.ReportName = "MainReport";
                    objDm.ReportObjectType = ReportObjectType.Table;
                    objDms.Add(objDm);
                }


                return objDms;
            }
            catch
            {
                throw;
            }


        }


    }
}
