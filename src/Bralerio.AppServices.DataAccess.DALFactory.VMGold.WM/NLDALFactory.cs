using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
using Bralerio.AppServices.DataAccess.DAL.VMGold;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM
{
    /// <summary>
    /// The portfolio and details data that NLDALFactory serves.
    /// </summary>
    public enum DALFactoryClassList
    {
        FIXEDTERM,
        NLPOLICY,
        BULLION,
        PortfolioList,
        Get_Data_For_OT_Policy_related_Details_Subreport,
        ULIP,
        STLRDetails
    }

    /// <summary>
    /// Gives the portfolio and details data access of each kind of holding.
    /// </summary>
    public class NLDALFactory
    {
        private DataLib dataLibrary = null;

        public NLDALFactory(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// Returns the portfolio and details data access of the kind.
        /// </summary>
        public INLDAL GetOTDEMasterDAL(DALFactoryClassList kind)
        {
            return new NLDAL(dataLibrary, kind);
        }
    }
}
