/*
 * Business layer for stored-value expiry warnings: it asks VipStoredDAL for rows by warning day
 * count and maps them to StoredExpireWarn models.
 */
using System.Collections.Generic;
using System.Data;

namespace EVMETOR.AutoMess.BLL
{
    public class VipStoredBLL
    {
        private DAL.VipStoredDAL dal { get; set; }
          
        public VipStoredBLL()
        {
            dal = new DAL.VipStoredDAL();
          
        }


        /// <summary>
        /// The DAL's DataTable rows become the list through Comm.DataTableTools.DataTableToList.
        /// </summary>
        public List<EVMETOR.AutoMess.Model.VipStored.StoredExpireWarn> FindStoredExpireWarnDay(int day)
        {
            DataTable dt = dal.FindStoredExpireByWarnDay(day);
            List<EVMETOR.AutoMess.Model.VipStored.StoredExpireWarn> list = Comm.DataTableTools.DataTableToList<EVMETOR.AutoMess.Model.VipStored.StoredExpireWarn>(dt);
            return list;
        }

    }
}
