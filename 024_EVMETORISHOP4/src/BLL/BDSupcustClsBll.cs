using System;
using System.Data;
using EVMETOR.ISHOP4.DAL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 供应商/客户区域 (t_bd_supcust_cls, supcust_flag S/C): the region of a supplier or customer; customer regions
    /// are also the delivery zones (配送区域) a delivery staff serves (t_bd_delivery_staff_area).
    /// </summary>
    public class BDSupcustClsBll
    {
        private const string Columns = "supcust_clsno, supcust_clsname, supcust_flag, supcust_cls_parent, supcust_display_flag, supcust_comp_rate";

        public bool Exists(string clsNo, string flag)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_supcust_cls WHERE supcust_clsno = @no AND supcust_flag = @flag",
                P("@no", (clsNo ?? "").Trim()), P("@flag", flag))) > 0;
        }

        /// <summary>The regions of suppliers (S) or customers (C).</summary>
        public DataTable GetLeaguerTypeList(string flag)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_supcust_cls WHERE supcust_flag = @flag ORDER BY supcust_clsno", P("@flag", flag));
        }

        /// <summary>The delivery zones (customer regions).</summary>
        public DataTable SelectZone()
        {
            return GetLeaguerTypeList("C");
        }

        public DataTable SelectZoneByClsNo(string clsNo)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_supcust_cls WHERE supcust_flag = 'C' AND supcust_clsno = @no", P("@no", (clsNo ?? "").Trim()));
        }

        /// <summary>
        /// The zones whose number or name holds the text; with a delivery staff, only the zones he serves (the
        /// page kind 0/1/2 — make, mend, schedule delivery sheets — picks from the same zones).
        /// </summary>
        public DataTable SelectTable2(string text, string deliveryStaffId, int operType)
        {
            return DBHelper.GetData("SELECT " + Columns + " FROM t_bd_supcust_cls WHERE supcust_flag = 'C' AND (supcust_clsno LIKE @text OR supcust_clsname LIKE @text)"
                + " AND (@staff = '' OR supcust_clsno IN (SELECT area_id FROM t_bd_delivery_staff_area WHERE delivery_staff_id = @staff)) ORDER BY supcust_clsno",
                P("@text", "%" + (text ?? "").Trim() + "%"), P("@staff", (deliveryStaffId ?? "").Trim()));
        }

        public DataTable Select(string flag)
        {
            return GetLeaguerTypeList(flag);
        }
    }
}
