using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DAL.VMGold;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM
{
    /// <summary>
    /// Gives the data access of the common look-ups.
    /// </summary>
    public class LookUpDALFactory
    {
        public ILookUpDAL GetLookUpDAL(DataLib dataLib)
        {
            return new LookUpDAL(dataLib);
        }
    }
}
