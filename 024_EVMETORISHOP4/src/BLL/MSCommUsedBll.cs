using System.Data;
using EVMETOR.ISHOP4.DAL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 短信设置: the message module's settings (mess_t_sys_system, written by PubClass.SetMessSystemValue).
    /// </summary>
    public class MSCommUsedBll
    {
        /// <summary>
        /// The settings as one row, a column per setting (acc_num, vip, consumer_auto, daysum ...).
        /// </summary>
        public DataTable SelectMessSet()
        {
            DataTable settings = DBHelper.GetData("select sys_var_id, sys_var_value from mess_t_sys_system");
            var dt = new DataTable();
            DataRow row = dt.NewRow();
            foreach (DataRow setting in settings.Rows)
            {
                string id = setting["sys_var_id"].ToString().Trim();
                if (!dt.Columns.Contains(id))
                {
                    dt.Columns.Add(id);
                }
                row[id] = setting["sys_var_value"];
            }
            dt.Rows.Add(row);
            return dt;
        }
    }
}
