using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;

namespace Bralerio.AppServices.DataAccess.DAL.VMGold
{
    /// <summary>
    /// A detail table of a master-detail kind: its name and its own key column. Its rows refer to
    /// the master by the master's key column.
    /// </summary>
    public class DetailTable
    {
        public DetailTable(string name, string key)
        {
            Name = name;
            Key = key;
        }

        public string Name { get; private set; }

        public string Key { get; private set; }
    }

    /// <summary>
    /// Data access to one kind of record kept as a master row with detail tables, configured by
    /// the master table, its key column, the column that identifies a record to its owner (a
    /// policy, account or reference number) and the detail tables.
    /// </summary>
    public class MasterDetailDAL : IDEMasterDetailDAL, IDEMasterDAL
    {
        private DataLib dataLibrary = null;
        private string table = null;
        private string key = null;
        private string identifyingColumn = null;
        private DetailTable[] detailTables = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterDetailDAL" /> class for one kind.
        /// </summary>
        public MasterDetailDAL(DataLib dataLib, string table, string key, string identifyingColumn, params DetailTable[] detailTables)
        {
            this.dataLibrary = dataLib;
            this.table = table;
            this.key = key;
            this.identifyingColumn = identifyingColumn;
            this.detailTables = detailTables;
        }

        public DataRow GetMasterRow(object primaryKey)
        {
            DataTable masterTable = null;
            try
            {
                masterTable = dataLibrary.GetDataTable("SELECT * FROM " + table + " WHERE " + key + " = @key", Parameter("key", primaryKey));
                masterTable.TableName = table;
                return masterTable.Rows.Count > 0 ? masterTable.Rows[0] : masterTable.NewRow();
            }
            catch
            {
                throw;
            }
        }

        public DataSet GetDetailData(object primaryKey)
        {
            DataSet detailData = new DataSet();
            DataTable detailTable = null;
            try
            {
                foreach (DetailTable detail in detailTables)
                {
                    detailTable = dataLibrary.GetDataTable("SELECT * FROM " + detail.Name + " WHERE " + key + " = @key ORDER BY " + detail.Key, Parameter("key", primaryKey));
                    detailTable.TableName = detail.Name;
                    detailData.Tables.Add(detailTable);
                }
                return detailData;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts or updates the master row and, when detail data is given, replaces the
        /// record's detail rows with it, in one transaction.
        /// </summary>
        public bool SaveMasterDetail(DataRow masterRow, DataSet detailData)
        {
            object primaryKey = masterRow[key];
            try
            {
                using (NpgsqlConnection connection = dataLibrary.OpenConnection())
                using (NpgsqlTransaction transaction = connection.BeginTransaction())
                {
                    if (primaryKey == DBNull.Value)
                    {
                        primaryKey = Insert(transaction, table, key, masterRow);
                    }
                    else if (!Update(transaction, masterRow))
                    {
                        return false;
                    }
                    if (detailData != null)
                    {
                        ReplaceDetails(transaction, primaryKey, detailData);
                    }
                    transaction.Commit();
                    // A new row gets its key only once it is saved, so a failed save can be retried.
                    masterRow[key] = primaryKey;
                    return true;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Saves the master row alone; the record's detail rows stay as they are.
        /// </summary>
        public bool SaveMaster(DataRow masterRow)
        {
            return SaveMasterDetail(masterRow, null);
        }

        public bool DeleteMasterDetail(object primaryKey)
        {
            int deleted = 0;
            try
            {
                using (NpgsqlConnection connection = dataLibrary.OpenConnection())
                using (NpgsqlTransaction transaction = connection.BeginTransaction())
                {
                    DeleteDetails(transaction, primaryKey);
                    deleted = Execute(transaction, "DELETE FROM " + table + " WHERE " + key + " = @key", Parameter("key", primaryKey));
                    transaction.Commit();
                }
                return deleted > 0;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Whether ValidateMasterDetail answers the opposite question: true when another record
        /// already holds the row's identifying number.
        /// </summary>
        public bool ValidateFindsDuplicate { get; set; }

        /// <summary>
        /// True when no other record of the kind holds the row's identifying number, or, when
        /// <see cref="ValidateFindsDuplicate" /> is set, when another record does.
        /// </summary>
        public bool ValidateMasterDetail(DataRow masterRow)
        {
            string sql = "SELECT COUNT(*) FROM " + table + " WHERE " + identifyingColumn + " = @number";
            try
            {
                if (masterRow[key] != DBNull.Value)
                {
                    sql += " AND " + key + " <> @key";
                }
                return Convert.ToInt64(dataLibrary.ExecuteScalar(sql, Parameter("number", masterRow[identifyingColumn]), Parameter("key", masterRow[key]))) == 0 != ValidateFindsDuplicate;
            }
            catch
            {
                throw;
            }
        }

        public bool CheckDuplicate(int inveID, string refeNumb)
        {
            try
            {
                return Convert.ToInt64(dataLibrary.ExecuteScalar("SELECT COUNT(*) FROM FixedTerm WHERE InveID = @inveID AND RefeNumb = @refeNumb",
                    Parameter("inveID", inveID), Parameter("refeNumb", refeNumb))) > 0;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts the row's values but its key, and returns the key the database gave it.
        /// </summary>
        private static object Insert(NpgsqlTransaction transaction, string tableName, string keyColumn, DataRow row)
        {
            List<NpgsqlParameter> parameters = new List<NpgsqlParameter>();
            List<string> columns = ColumnValues(row, keyColumn, parameters);
            string sql = "INSERT INTO " + tableName + " (" + string.Join(", ", columns) + ") VALUES (@"
                + string.Join(", @", parameters.ConvertAll(parameter => parameter.ParameterName)) + ") RETURNING " + keyColumn;
            return DataLib.CreateCommand(transaction.Connection, transaction, sql, parameters.ToArray()).ExecuteScalar();
        }

        /// <summary>
        /// Updates the master row's values; false when no record holds its key.
        /// </summary>
        private bool Update(NpgsqlTransaction transaction, DataRow masterRow)
        {
            List<NpgsqlParameter> parameters = new List<NpgsqlParameter>();
            List<string> columns = ColumnValues(masterRow, key, parameters);
            List<string> assignments = new List<string>();
            for (int index = 0; index < columns.Count; index++)
            {
                assignments.Add(columns[index] + " = @" + parameters[index].ParameterName);
            }
            parameters.Add(Parameter("key", masterRow[key]));
            string sql = "UPDATE " + table + " SET " + string.Join(", ", assignments) + " WHERE " + key + " = @key";
            return Execute(transaction, sql, parameters.ToArray()) > 0;
        }

        /// <summary>
        /// Returns the row's columns but its key, adding a parameter p0, p1, ... for each value.
        /// </summary>
        private static List<string> ColumnValues(DataRow row, string keyColumn, List<NpgsqlParameter> parameters)
        {
            List<string> columns = new List<string>();
            foreach (DataColumn column in row.Table.Columns)
            {
                if (!column.ColumnName.Equals(keyColumn, StringComparison.OrdinalIgnoreCase))
                {
                    columns.Add(column.ColumnName);
                    parameters.Add(Parameter("p" + parameters.Count, row[column]));
                }
            }
            return columns;
        }

        /// <summary>
        /// Deletes the record's detail rows and inserts the given ones that are not deleted,
        /// writing their new keys back.
        /// </summary>
        private void ReplaceDetails(NpgsqlTransaction transaction, object primaryKey, DataSet detailData)
        {
            DeleteDetails(transaction, primaryKey);
            foreach (DetailTable detail in detailTables)
            {
                if (!detailData.Tables.Contains(detail.Name))
                {
                    continue;
                }
                foreach (DataRow detailRow in detailData.Tables[detail.Name].Rows)
                {
                    if (detailRow.RowState != DataRowState.Deleted)
                    {
                        detailRow[key] = primaryKey;
                        detailRow[detail.Key] = Insert(transaction, detail.Name, detail.Key, detailRow);
                    }
                }
            }
        }

        private void DeleteDetails(NpgsqlTransaction transaction, object primaryKey)
        {
            foreach (DetailTable detail in detailTables)
            {
                Execute(transaction, "DELETE FROM " + detail.Name + " WHERE " + key + " = @key", Parameter("key", primaryKey));
            }
        }

        private static int Execute(NpgsqlTransaction transaction, string sql, params NpgsqlParameter[] parameters)
        {
            return DataLib.CreateCommand(transaction.Connection, transaction, sql, parameters).ExecuteNonQuery();
        }

        private static NpgsqlParameter Parameter(string name, object value)
        {
            return new NpgsqlParameter(name, value ?? DBNull.Value);
        }
    }
}
