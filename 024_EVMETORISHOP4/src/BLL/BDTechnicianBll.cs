using System;
using EVMETOR.ISHOP4.DAL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>技师 (t_bd_technician_info) and the operator a technician is bound to (t_sys_operator.technician_no).</summary>
    public class BDTechnicianBll
    {
        public bool Exists(string techNo)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_technician_info WHERE technician_no = @no", P("@no", (techNo ?? "").Trim()))) > 0;
        }

        /// <summary>The operator bound to the technician; "" when none.</summary>
        public string FindOperIdByTechNo(string techNo)
        {
            return Str(DBHelper.GetSingle("SELECT MIN(oper_id) FROM t_sys_operator WHERE technician_no = @no", P("@no", (techNo ?? "").Trim())));
        }
    }
}
