using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;
using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DAL.VMGold
{
    /// <summary>
    /// The look-ups the record screens pick from: a table's key, name and the columns it is
    /// filtered by, ordered by name. The parameters given filter by the columns they are named
    /// after; a name that is not one of the look-up's columns is refused.
    /// </summary>
    public class LookUpDAL : ILookUpDAL, IWMLookUpDAL
    {
        private DataLib dataLibrary = null;

        public LookUpDAL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        public DataTable GetLookUp(CommonLookUpType lookUpType, DBParameters parameters)
        {
            switch (lookUpType)
            {
                case CommonLookUpType.Member:
                    return GetLookUp(parameters, "Members", "MembID", "ShorName", "FullName", "GrouID");
                case CommonLookUpType.Group:
                    return GetLookUp(parameters, "Groups", "GrouID", "GrouName", "GrouCode");
                case CommonLookUpType.Scrip:
                    return GetLookUp(parameters, "Scrips", "ScriID", "ScriFullName");
                default:
                    throw new NotSupportedException("The look-up " + lookUpType + " is not served.");
            }
        }

        public DataTable GetLookUp(CommonLookUpType lookUpType)
        {
            return GetLookUp(lookUpType, null);
        }

        public DataTable GetLookUp(WMLookUpType lookUpType, DBParameters parameters)
        {
            switch (lookUpType)
            {
                case WMLookUpType.InvestmentScheme:
                    return GetLookUp(parameters, "InvestmentScheme", "ScheCode", "ScheName", "CompFreq");
                case WMLookUpType.DematAccount:
                    return GetLookUp(parameters, "DematAccount", "DemaAccoID", "DemaAccoNumb", "DPName", "MembID");
                default:
                    throw new NotSupportedException("The look-up " + lookUpType + " is not served.");
            }
        }

        public DataTable GetLookUp(WMLookUpType lookUpType)
        {
            return GetLookUp(lookUpType, null);
        }

        /// <summary>
        /// The members whose records the WM data transaction form keeps.
        /// </summary>
        public DataTable GetLookUp(TableSummaryViewFormType lookUpType)
        {
            return GetLookUp(CommonLookUpType.Member, null);
        }

        /// <summary>
        /// Returns the columns of the table, filtered by the parameters given and ordered by the
        /// second column, the name.
        /// </summary>
        private DataTable GetLookUp(DBParameters parameters, string table, params string[] columns)
        {
            List<string> filters = new List<string>();
            List<NpgsqlParameter> values = new List<NpgsqlParameter>();
            DataTable lookUp = null;
            try
            {
                foreach (DBParameter parameter in parameters ?? new DBParameters())
                {
                    string column = Array.Find(columns, name => name.Equals(parameter.Name, StringComparison.OrdinalIgnoreCase));
                    if (column == null)
                    {
                        throw new ArgumentException("The look-up of " + table + " has no column " + parameter.Name + ".");
                    }
                    filters.Add(QueryParameters.Filter(column, column));
                    values.Add(new NpgsqlParameter(column, parameter.Value ?? DBNull.Value));
                }
                lookUp = dataLibrary.GetDataTable("SELECT " + string.Join(", ", columns) + " FROM " + table
                    + (filters.Count > 0 ? " WHERE " + string.Join(" AND ", filters) : "") + " ORDER BY " + columns[1] + ", " + columns[0], values.ToArray());
                lookUp.TableName = table;
                return lookUp;
            }
            catch
            {
                throw;
            }
        }
    }
}
