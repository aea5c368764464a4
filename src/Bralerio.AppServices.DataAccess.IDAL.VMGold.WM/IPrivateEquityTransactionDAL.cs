using System.Data;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.WM
{
    /// <summary>
    /// Private-equity holdings and their transactions, each saved and deleted on its own.
    /// </summary>
    public interface IPrivateEquityTransactionDAL
    {
        DataRow GetMasterRow(object primaryKey);

        DataSet GetDetailData(object primaryKey);

        bool SavePrivateEquityMast(DataRow masterRow);

        bool SavaPrivateEquityDetail(DataRow detailRow);

        bool DeletePrivateEquityDetail(object primaryKey);

        bool DeletePrivateEquityMast(object primaryKey);
    }
}
