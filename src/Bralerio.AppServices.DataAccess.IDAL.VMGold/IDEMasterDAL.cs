using System.Data;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold
{
    /// <summary>
    /// Data access to one kind of record kept as a master row alone.
    /// </summary>
    public interface IDEMasterDAL
    {
        DataRow GetMasterRow(object primaryKey);

        bool SaveMaster(DataRow masterRow);
    }
}
