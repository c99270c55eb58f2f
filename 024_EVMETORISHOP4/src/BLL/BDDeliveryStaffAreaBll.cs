/*
 * Keeps the rows of t_bd_delivery_staff_area that tie each zone to a staff, and answers lookups on
 * them. Every method trims its ids and turns null into "" before binding them through BdSql.P.
 * UpdateOrIns first checks the zone as a customer class (flag C) through BDSupcustClsBll. It then
 * passes the delete and the insert to DBHelper.ExecuteSqlTran in one call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using static EVMETOR.ISHOP4.BLL.BdSql;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>配送员区域 (t_bd_delivery_staff_area): the delivery zones (customer regions) each delivery staff serves; a zone has one staff.</summary>
    public class BDDeliveryStaffAreaBll
    {
        /// <summary>True when some staff serves the zone already.</summary>
        public bool Exists(string areaId)
        {
            return Convert.ToInt32(DBHelper.GetSingle("SELECT COUNT(1) FROM t_bd_delivery_staff_area WHERE area_id = @area_id", P("@area_id", (areaId ?? "").Trim()))) > 0;
        }

        /// <summary>The staff's zones (delivery_staff_id, area_id, zone name).</summary>
        public DataTable GetInfo(string staffId)
        {
            // The LEFT JOIN keeps a zone that has no customer class flagged C, with
            // supcust_clsname null.
            return DBHelper.GetData("SELECT a.delivery_staff_id, a.area_id, c.supcust_clsname FROM t_bd_delivery_staff_area a"
                + " LEFT JOIN t_bd_supcust_cls c ON c.supcust_clsno = a.area_id AND c.supcust_flag = 'C' WHERE a.delivery_staff_id = @id ORDER BY a.area_id",
                P("@id", (staffId ?? "").Trim()));
        }

        public bool InsertList(List<t_bd_delivery_staff_area> rows)
        {
            // A null list becomes an empty one. Each row becomes its own INSERT in a single
            // ExecuteSqlTran call, and the result is true only when that call returns more than 0.
            return DBHelper.ExecuteSqlTran((rows ?? new List<t_bd_delivery_staff_area>()).Select(m => new KeyValuePair<string, SqlParameter[]>(
                "INSERT INTO t_bd_delivery_staff_area (delivery_staff_id, area_id) VALUES (@id, @area_id)",
                new[] { P("@id", (m.delivery_staff_id ?? "").Trim()), P("@area_id", (m.area_id ?? "").Trim()) })).ToList()) > 0;
        }

        /// <summary>Gives the zone to the staff (moving it from another staff); false with the reason when the zone is unknown.</summary>
        public bool UpdateOrIns(t_bd_delivery_staff_area model, ref string error)
        {
            // The id is trimmed once and used for both the check and the writes, so " 01 " is
            // checked and stored as "01".
            string area = (model.area_id ?? "").Trim();
            if (!new BDSupcustClsBll().Exists(area, "C"))
            {
                error = "区域[" + area + "]不存在";
                return false;
            }
            // The delete comes before the insert, so whichever staff held the zone loses it and
            // the zone ends with only the model's staff.
            DBHelper.ExecuteSqlTran(new[]
            {
                new KeyValuePair<string, SqlParameter[]>("DELETE FROM t_bd_delivery_staff_area WHERE area_id = @area_id", new[] { P("@area_id", area) }),
                new KeyValuePair<string, SqlParameter[]>("INSERT INTO t_bd_delivery_staff_area (delivery_staff_id, area_id) VALUES (@id, @area_id)",
                    new[] { P("@id", (model.delivery_staff_id ?? "").Trim()), P("@area_id", area) }),
            });
            return true;
        }

        /// <summary>Takes the zone from its staff.</summary>
        public int Delete(string areaId)
        {
            // Returns the number of rows removed, which is 0 when no staff served the zone.
            return DBHelper.ExecuteSql("DELETE FROM t_bd_delivery_staff_area WHERE area_id = @area_id", P("@area_id", (areaId ?? "").Trim()));
        }

        public bool DeleteByStaffId(string staffId)
        {
            DBHelper.ExecuteSql("DELETE FROM t_bd_delivery_staff_area WHERE delivery_staff_id = @id", P("@id", (staffId ?? "").Trim()));
            return true;
        }
    }
}
