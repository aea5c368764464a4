using System.Data;
using Bralerio.Shared;
using Bralerio.Shared.DataAccess;

using SharedLibrary = Bralerio.Shared.VMGold;
using DataAccessIDAL = Bralerio.AppServices.DataAccess.IDAL;
using DataAccessDALFactory = Bralerio.AppServices.DataAccess.DALFactory;


namespace Bralerio.AppServices.BL.VMGold.WM
{
    /// <summary>
    ///  This class is used to handle all the Business LookUps required in all the required transaction forms.
    /// </summary>
    public class LookUpBL
    {
        /// <summary>
        /// The lookup data-access object is created once in the constructor and then reused by
        /// every GetLookUp call on this instance.
        /// </summary>
        private DataLib dataLibrary = null;
        private DataAccessIDAL.VMGold.WM.ILookUpDAL ilookUpDAL = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="LookUpBL" /> class.
        /// </summary>
        public LookUpBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
            // Creating the data-access object here means a factory failure surfaces when the
            // object is constructed, not on the first lookup.
            CreateDALInstance();
        }

        /// <summary>
        /// This method is used to retireve data to be fed for respective LookUps
        /// </summary>
        /// <param name="lookUpType">CommonLookUpType lookUpType</param>
        /// <returns>DataTable</returns>
        public DataTable GetLookUp(SharedLibrary.WM.CommonLookUpType lookUpType, DBParameters parameters)
        {
            try
            {
                return ilookUpDAL.GetLookUp(lookUpType,parameters);
            }
            catch
            {
                throw;
            }   
        }

        public DataTable GetLookUp(SharedLibrary.WM.CommonLookUpType lookUpType)
        {
            try
            {
                // Same as the overload above, but without extra database parameters.
                return ilookUpDAL.GetLookUp(lookUpType);
            }
            catch
            {
                throw;
            }   
        }
        /// <summary>
        /// Creates an instance of ILookUpDAL.
        /// </summary>
        private void CreateDALInstance()
        {
            DataAccessDALFactory.VMGold.WM.LookUpDALFactory dalFactory = null;
            try
            {
                // If the data-access object already exists it is kept, so repeated calls never
                // replace it.
                if (ilookUpDAL != null)
                {
                    return;
                }
                dalFactory = new DataAccessDALFactory.VMGold.WM.LookUpDALFactory();
                ilookUpDAL = dalFactory.GetLookUpDAL(dataLibrary);
            }
            catch
            {
                throw;
            }
        }
    }
}
