using System;
using System.Data;
using System.Linq;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 配送员 (t_rm_delivery_staff).
    /// </summary>
    public class RMDeliveryStaffListBll
    {
        private const string StaffSql = "select s.id, s.name, s.branch_no, b.branch_name, s.memo, s.is_use, s.return_rate, s.create_datetime, s.last_modify_datetime from t_rm_delivery_staff s left join t_bd_branch_info b on b.branch_no = s.branch_no";

        /// <summary>
        /// The staff whose number or name contains key, of the stores matching branchNo (a store number or a
        /// pattern such as "%" or "0001%", as the page sends it), each with its zones' names (supcust_clsname, "," joined).
        /// </summary>
        public PagingBase SelectAll(PagingBase pb, string key, string branchNo)
        {
            pb = RmSql.Page(pb, StaffSql + " where (s.id like @p0 or s.name like @p0) and s.branch_no like @p1", "id", "%" + (key ?? "") + "%", string.IsNullOrEmpty(branchNo) ? "%" : branchNo);
            pb.ResultDt.Columns.Add("supcust_clsname");
            foreach (DataRow r in pb.ResultDt.Rows)
            {
                r["supcust_clsname"] = string.Join(",", new BDDeliveryStaffAreaBll().GetInfo(RmSql.Str(r["id"])).Rows.Cast<DataRow>().Select(a => RmSql.Str(a["supcust_clsname"])));
            }
            return pb;
        }

        public DataTable SelectById(string id)
        {
            return RmSql.Query(StaffSql + " where s.id = @p0", id);
        }

        /// <summary>Adds the staff member; an existing number is refused (0).</summary>
        public int InsertPart(t_rm_delivery_staff m)
        {
            if (RmSql.Any("select 1 from t_rm_delivery_staff where id = @p0", m.id)) return 0;
            return RmSql.Exec("insert into t_rm_delivery_staff (id, name, branch_no, memo, is_use, return_rate, create_datetime, last_modify_datetime) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p6)", m.id, m.name, m.branch_no, m.memo, m.is_use, m.return_rate, DateTime.Now);
        }

        public int Update(t_rm_delivery_staff m)
        {
            return RmSql.Exec("update t_rm_delivery_staff set name = @p1, branch_no = @p2, memo = @p3, is_use = @p4, return_rate = @p5, last_modify_datetime = @p6 where id = @p0", m.id, m.name, m.branch_no, m.memo, m.is_use, m.return_rate, DateTime.Now);
        }

        public int NewUpdate(t_rm_delivery_staff m)
        {
            return Update(m);
        }

        /// <summary>The staff member delivered sales (t_rm_saleflow.sale_man), so he can't be deleted.</summary>
        public bool HadSold(string id)
        {
            return RmSql.Any("select 1 from t_rm_saleflow where sale_man = @p0", id);
        }

        public int Delete(string id)
        {
            return RmSql.Exec("delete from t_rm_delivery_staff where id = @p0", id);
        }
    }
}
