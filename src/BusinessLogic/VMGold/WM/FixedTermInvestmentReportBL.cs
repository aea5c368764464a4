/*
 * Builds the FixedTermInvestment report data and adds a RemainingAmount column worked out for each
 * row. ProcessData gets the rows from a report data-access object and sets RemainingAmount on each
 * row according to its scheme type. It then wraps the DataSet in a single MainReport DataMember.
 * Rows whose scheme type resolves to 2 get an amount computed from the instalment amount, deposit
 * frequency, paid-up date and maturity date, and every other row gets "--".
 */
using System;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.Shared.VMGold.WM;
using Bralerio.Shared.Report;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class FixedTermInvestmentReportBL
    {
        DataLib dataLibrary = null;

        public FixedTermInvestmentReportBL(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        public DataMembers ProcessData(ProcessParameters parameters)
        {
            DataMembers dataMembers = null;
            DataMember dataMember = null;
            IProcessReportData iDAL = null;
            DataSet processedDataSet = null;
            // These variables are shared across all rows. totalDue is reset for each type-2 row,
            // and scheType is reassigned on every row before use.
            int instalmentAmount = 0;
            int totalDue = 0;
            int scheType = 0;

            try
            {
                dataMembers = new DataMembers();
                dataMember = new DataMember();
                iDAL = CreateDALInstance();
                processedDataSet = iDAL.ProcessReportData(parameters);
                // RemainingAmount is a string column so that it can hold either a number or the
                // "--" marker.
                processedDataSet.Tables[0].Columns.Add("RemainingAmount", typeof(string));

                if (processedDataSet != null && processedDataSet.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in processedDataSet.Tables[0].Rows)
                    {
                        if ((Convert.ToString(dr["PaidUpto"]) != "" || Convert.ToString(dr["PaidUpto"]) != null))
                        {
                            // ScheType wins when present. Otherwise an InveScheType of "R" is
                            // treated as type 2, and anything else, including DBNull, as type 0.
                            if (dr["ScheType"] != System.DBNull.Value)
                                scheType = Convert.ToInt32(dr["ScheType"]);
                            else
                            {
                                scheType = 0;
                                if ((dr["InveScheType"] != DBNull.Value && dr["InveScheType"].ToString() == "R"))
                                    scheType = 2;
                                else
                                    scheType = 0;
                            }

                            switch (scheType)
                            {
                                case 2:
                                    totalDue = 0;
                                    // Convert.ToInt32 rounds a fractional amount to an integer and
                                    // throws on DBNull.
                                    instalmentAmount = Convert.ToInt32(dr["IntallmentAmount"]);
                                    DateTime investmentDate = Convert.ToDateTime(dr["Invested On"]);
                                    // Without a paid-up date the count starts from the current
                                    // moment, so only instalments from today up to maturity are
                                    // counted.
                                    DateTime instalmentDate = DateTime.Now;
                                    DateTime maturityDate = Convert.ToDateTime(dr["Maturity Date"]);
                                    string freq = dr["DepoFreq"].ToString();
                                    if (!string.IsNullOrEmpty(dr["PaidUpto"].ToString()))
                                    {
                                        instalmentDate = Convert.ToDateTime(dr["PaidUpto"]);
                                    }

                                    // Only the frequencies the switch below advances are counted;
                                    // any other, such as "0" or an empty one, counts none.
                                    if (freq == "M" || freq == "Q" || freq == "H" || freq == "Y")
                                    {

                                        // Counts each instalment date from the start up to and
                                        // including maturity. For example, paid up to 1 Jan,
                                        // maturity 1 Oct, frequency Q and 1000 per instalment: 1
                                        // Jan, 1 Apr, 1 Jul and 1 Oct each add 1000, giving 4000,
                                        // and the loop stops at 1 Jan of the next year. Only
                                        // instalmentDate is cut to its date, so a time of day on
                                        // the start date cannot drop an instalment.
                                        while (maturityDate >= instalmentDate.Date)
                                        {
                                            totalDue = totalDue + instalmentAmount;
                                            switch (freq)
                                            {
                                                case "M":
                                                    instalmentDate = instalmentDate.AddMonths(1);
                                                    break;
                                                case "Q":
                                                    instalmentDate = instalmentDate.AddMonths(3);
                                                    break;
                                                case "H":
                                                    instalmentDate = instalmentDate.AddMonths(6);
                                                    break;
                                                case "Y":
                                                    instalmentDate = instalmentDate.AddMonths(12);
                                                    break;
                                            }
                                        }
                                    }
                                    // The instalment on the paid-up date is already paid, so one
                                    // instalment is subtracted. In the example above, 4000 - 1000
                                    // = 3000 is still due. When none was counted, none is due.
                                    if (totalDue > 0)
                                        totalDue -= instalmentAmount;
                                    dr["RemainingAmount"] = Convert.ToString(totalDue);
                                    break;
                                // Any scheme type other than 2, including 0, shows "--" instead of
                                // an amount.
                                default: dr["RemainingAmount"] = "--";
                                    break;
                            }
                        }
                    }
                }
                // The DataSet is attached with the added column, so the report reads
                // RemainingAmount alongside the data-access columns.
                dataMember.DataSource = processedDataSet;
                dataMember.ReportName = DataMemberClass.MainReport.ToString();
                dataMember.ReportObjectType = Bralerio.Shared.Report.ReportObjectType.Process;
                dataMembers.Add(dataMember);
                return dataMembers;
            }
            catch
            {
                throw;
            }
        }

        #region Private Functions
        private IProcessReportData CreateDALInstance()
        {
            IProcessReportData reportDAL = null;
            WMOtherAssestsReportDALFactory reportDALFactory = null;
            try
            {
                reportDALFactory = new WMOtherAssestsReportDALFactory(dataLibrary);
                // Selects the FixedTermInvestment report implementation;
                // FTInvestmentMaturityReportBL uses the same factory with a different entry.
                reportDAL = reportDALFactory.GetWMOtherAssestsDAL(WMREOtherAssets.FixedTermInvestment);
            }
            catch
            {
                throw;
            }
            return reportDAL;
        }
        #endregion
    }
}
