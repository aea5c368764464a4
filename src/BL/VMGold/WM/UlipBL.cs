/*
 * Fetches ULIP detail data for reports and, when the request is marked for reporting, rebuilds its
 * first table so every row carries per-member and overall totals. GetDetailsData gets an INLDAL
 * from NLDALFactory with the ULIP class entry; on ForReport "R" it passes the first table to
 * GetUlipData, which copies it one row per fund of each policy of each member and fills four added
 * total columns. CreateDALInstance offers a master-only DAL for the ULIP kind from
 * OtherAssetsDALFactory. Only the constructor's DataLib is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using SharedLibrary = Bralerio.Shared.VMGold;
using DataAccessIDAL = Bralerio.AppServices.DataAccess.IDAL;
using DataAccessDALFactory = Bralerio.AppServices.DataAccess.DALFactory;
using Bralerio.Shared.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;

namespace Bralerio.AppServices.BL.VMGold.WM
{
    public class UlipBL
    {
        private DataLib dataLibrary = null;

        public UlipBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// Returns an IDEMasterDAL, not a master-detail one, from a new OtherAssetsDALFactory for
        /// the ULIP master kind.
        /// </summary>
        private DataAccessIDAL.VMGold.IDEMasterDAL CreateDALInstance()
        {
            DataAccessIDAL.VMGold.IDEMasterDAL ideMasterDAL = null;
            DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory dalFactory = null;
            try
            {
                dalFactory = new DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory(dataLibrary);
                ideMasterDAL = dalFactory.GetOTDEMasterDAL(SharedLibrary.WM.WMDEMaster.ULIP);
            }
            catch
            {
                throw;
            }
            finally
            {
                dalFactory = null;
            }
            return ideMasterDAL;
        }
        
        public DataSet GetDetailsData(ProcessParameters parameters)
        {
            INLDAL nLDAL = null;
            DataSet dataSet=null;
            DataTable oldTable = null;
            NLDALFactory dalFactory = null;

            try
            {
                dalFactory = new NLDALFactory(dataLibrary);
                nLDAL = dalFactory.GetOTDEMasterDAL(DALFactoryClassList.ULIP);
                dataSet = nLDAL.GetDetailsData(parameters);
                // An error raised before reshaping, such as a missing ForReport parameter, is
                // swallowed and the raw data set returned; one raised while reshaping, after the
                // first table is removed, is passed on.
                try
                {
                    if (Convert.ToString(parameters.Item("ForReport").Value) == "R")
                    {
                        if (dataSet != null)
                        {
                            // The first table is taken out and its reshaped copy appended;
                            // renaming Tables[0] afterwards reaches the new table when the DAL
                            // returned a single table, since Add places it last.
                            oldTable = dataSet.Tables[0];
                            dataSet.Tables.Remove(oldTable);
                            dataSet.Tables.Add(GetUlipData(oldTable));
                            dataSet.Tables[0].TableName = "InvestmentInUlip";
                        }
                    }
                }
                catch
                {
                    if (oldTable != null)
                        throw;
                }

                return dataSet;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads FullName, PoliKey, FundID, PremiumPaid, FundValue and fund columns of the flat
        /// rows and returns a new table with the same schema plus MemberPremiumPaid,
        /// GroupPremiumPaid, MemberFundValue and GroupFundValue, emitted member by member, policy
        /// by policy, one row per distinct fund.
        /// </summary>
        private DataTable GetUlipData(DataTable dtFinalData)
        {
            DataTable dt = null;
            DataTable dtdistinctPolicy = null;
            DataTable dtdistinctFullName = null;
            DataTable dtdistinctFundKey = null;
            DataView dv = null;
            DataRow drNew = null;
            DataRow[] drd;
            DataRow[] drdPolicyFunds = null;
            DataRow[] drdMemberPolicies = null;
            DataRow[] drdGetDataSet = null;
            double dblGroupPremiumPaid = 0;
            double dblGroupFundValue = 0;
            double dblMemberPremiumPaid = 0;
            double dblMemberFundvalue = 0;

            try
            {
                // Clone copies the schema without rows; the four added double columns default to
                // 0, so rows made by NewRow start with zero totals.
                dt = dtFinalData.Clone();
                dt.Columns.Add("MemberPremiumPaid",typeof(double));
                dt.Columns["MemberPremiumPaid"].DefaultValue = 0;
                dt.Columns.Add("GroupPremiumPaid", typeof(double));
                dt.Columns["GroupPremiumPaid"].DefaultValue = 0;
                dt.Columns.Add("MemberFundValue", typeof(double));
                dt.Columns["MemberFundValue"].DefaultValue = 0;
                dt.Columns.Add("GroupFundValue", typeof(double));
                dt.Columns["GroupFundValue"].DefaultValue = 0;                
                dv = dtFinalData.DefaultView;
                // Three distinct projections drive the nested loops: member names, policy-member
                // pairs and fund-policy pairs; ToTable(true, ...) drops repeated combinations.
                dtdistinctFundKey = dv.ToTable(true, new string[] { "FundID", "PoliKey" });
                dtdistinctPolicy = dv.ToTable(true, new string[] { "PoliKey", "FullName" });
                dtdistinctFullName = dv.ToTable(true, new string[] { "FullName" });

                if (dtFinalData != null && dtFinalData.Rows.Count > 0)
                {
                    foreach (DataRow dr1 in dtdistinctFullName.Rows)
                    {
                        dblMemberFundvalue = 0;
                        dblMemberPremiumPaid = 0;
                        // Single quotes are doubled so the name can sit inside a quoted filter
                        // expression; a name containing A'B becomes A''B.
                        string fullName = Convert.ToString(dr1["FullName"]).Replace("'", "''");
                        drdMemberPolicies = dtdistinctPolicy.Select("FullName='" + fullName + "'");
                        foreach (DataRow dr2 in drdMemberPolicies)
                        {
                            drdPolicyFunds = dtdistinctFundKey.Select("PoliKey=" + dr2["PoliKey"]);
                            int intRow = 1;
                            foreach (DataRow dr in drdPolicyFunds)
                            {
                                // intRow restarts at 1 per policy, so the first fund imports the
                                // whole source row while later funds get a new row copying only
                                // PoliKey, FullName, Units, NAV, NavDate, FundValue and FundName,
                                // leaving PremiumPaid at the cloned column's default. Example:
                                // policy 10 with funds 1 and 2, FundValue 3000 and 2000,
                                // PremiumPaid 5000 on each source row, yields two rows, and only
                                // the first carries 5000.
                                if (intRow == 1)
                                {
                                    drdGetDataSet = dtFinalData.Select("FundID=" + dr["FundID"] + " and PoliKey=" + dr["PoliKey"]);
                                    dt.ImportRow(drdGetDataSet[0]);
                                }
                                else
                                {
                                    drdGetDataSet = dtFinalData.Select("FundID=" + dr["FundID"] + " and PoliKey=" + dr["PoliKey"]);
                                    drNew = dt.NewRow();
                                    drNew["PoliKey"] = drdGetDataSet[0]["PoliKey"];
                                    drNew["FullName"] = drdGetDataSet[0]["FullName"];
                                    drNew["Units"] = drdGetDataSet[0]["Units"];
                                    drNew["NAV"] = drdGetDataSet[0]["NAV"];
                                    drNew["NavDate"] = drdGetDataSet[0]["NavDate"];
                                    drNew["FundValue"] = drdGetDataSet[0]["FundValue"];
                                    drNew["FundName"] = drdGetDataSet[0]["FundName"];
                                    dt.Rows.Add(drNew);                                    
                                }
                                intRow++;
                            }
                        }

                        //For Group Total
                        dblMemberPremiumPaid = dt.Compute("SUM(PremiumPaid)", "FullName='" + fullName + "'") == DBNull.Value ? 0 : Convert.ToDouble(dt.Compute("SUM(PremiumPaid)", "FullName='" + fullName + "'"));
                        // Each name is processed once, so these sums cover exactly the rows just
                        // added for it; Compute gives DBNull when nothing is summed, mapped to 0.
                        // In the example the member gets MemberFundValue 5000, and
                        // MemberPremiumPaid 5000 when PremiumPaid defaults to DBNull, which SUM
                        // skips.
                        dblMemberFundvalue = dt.Compute("SUM(FundValue)", "FullName='" + fullName + "'") == DBNull.Value ? 0 : Convert.ToDouble(dt.Compute("SUM(FundValue)", "FullName='" + fullName + "'"));
                        drd = dt.Select("FullName='" + fullName + "'");
                        foreach (DataRow dr in drd)
                        {
                            dr["MemberPremiumPaid"] = dblMemberPremiumPaid;
                            dr["MemberFundValue"] = dblMemberFundvalue;
                        }

                        // Grand totals accumulate member by member and are written only after
                        // every member is done.
                        dblGroupPremiumPaid += dblMemberPremiumPaid;
                        dblGroupFundValue += dblMemberFundvalue;
                    }
                }
                // Every output row receives the same grand totals; with empty input the clone is
                // returned with no rows.
                foreach (DataRow dr in dt.Rows)
                {
                    dr["GroupPremiumPaid"] = dblGroupPremiumPaid;
                    dr["GroupFundValue"] = dblGroupFundValue;
                }
            }
            catch
            {
                throw;
            }

            return dt;
        }
    }
}
