using System.Collections.Generic;

namespace BLL
{
    /// <summary>
    /// 001's stored-plan expiry query, read into this service's StoredExpireWarn (which also keeps flow_id).
    /// </summary>
    public class VipStoredBLL
    {
        public List<Model.StoredExpireWarn> FindStoredExpireWarnDay(int day)
        {
            return EVMETOR.AutoMess.Comm.DataTableTools.DataTableToList<Model.StoredExpireWarn>(new EVMETOR.AutoMess.DAL.VipStoredDAL().FindStoredExpireByWarnDay(day));
        }
    }
}
