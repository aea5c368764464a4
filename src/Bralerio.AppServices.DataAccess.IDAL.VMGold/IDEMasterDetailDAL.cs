using System.Data;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold
{
    /// <summary>
    /// Data access to one kind of record kept as a master row with detail tables.
    /// </summary>
    public interface IDEMasterDetailDAL
    {
        /// <summary>
        /// Returns the record's master row, or a new blank row with the table's columns for a key
        /// that no record holds.
        /// </summary>
        DataRow GetMasterRow(object primaryKey);

        /// <summary>
        /// Returns one table per detail table, holding the record's detail rows.
        /// </summary>
        DataSet GetDetailData(object primaryKey);

        /// <summary>
        /// Inserts a new master row (writing its new key back into it) or updates an existing one,
        /// and replaces the record's detail rows with those given, in one transaction.
        /// </summary>
        bool SaveMasterDetail(DataRow masterRow, DataSet detailData);

        /// <summary>
        /// Deletes the record and its detail rows; false when no record held the key.
        /// </summary>
        bool DeleteMasterDetail(object primaryKey);

        /// <summary>
        /// Applies the kind's duplicate rule to the master row.
        /// </summary>
        bool ValidateMasterDetail(DataRow masterRow);

        /// <summary>
        /// True when a fixed-term deposit with that investment id and reference number is saved.
        /// </summary>
        bool CheckDuplicate(int inveID, string refeNumb);
    }
}
