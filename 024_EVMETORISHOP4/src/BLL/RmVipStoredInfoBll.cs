using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 计次方案 (t_rm_vip_storedinfo) with its goods (t_rm_vip_storedinfo_item: kind 0 the plan's goods, 1 the goods
    /// given with it) and its branches (t_rm_vip_storedinfo_branch: branch_flag "0" may recharge, "1" may use).
    /// </summary>
    public class RmVipStoredInfoBll
    {
        private const string PlanSql = "select t.*, c.code_name as type_name from t_rm_vip_storedinfo t left join t_bd_base_code c on c.type_no = 'JC' and c.code_id = t.server_id";

        /// <summary>
        /// Plans of a count type (classNo, "" all), by number or name (query "1" with codeId), of the branch (head office
        /// sees all).
        /// </summary>
        public PagingBase GetPlanByID(string classNo, string branchNo, string codeId, string query, PagingBase pb, string dataGrantBranch, string tradeType, string operId, bool isAreaOper, string areaNo)
        {
            return RmSql.Page(pb, PlanSql + " where (@p0 = '' or t.server_id = @p0) and (@p1 <> '1' or t.server_no like @p2 or t.server_name like @p2) and (@p3 = '0' or isnull(t.branch_no, '') in ('', @p4) or t.server_no in (select server_no from t_rm_vip_storedinfo_branch where branch_no = @p4))",
                "server_no", classNo ?? "", query ?? "", "%" + (codeId ?? "") + "%", tradeType ?? "0", branchNo ?? "");
        }

        public DataTable GetPlanByID1(string serverNo)
        {
            return RmSql.Query("select t.*, c.code_name as type_name, o.oper_name, l.oper_name as last_oper_name, t.oper_lastdate as last_oper_date from t_rm_vip_storedinfo t left join t_bd_base_code c on c.type_no = 'JC' and c.code_id = t.server_id"
                + " left join t_sys_operator o on o.oper_id = t.oper_id left join t_sys_operator l on l.oper_id = t.oper_lastid where t.server_no = @p0", serverNo);
        }

        /// <summary>Plans in use (server_no, server_name, type_id, type_name) whose number or name contains the text, or the one plan of <paramref name="serverNo"/>.</summary>
        public DataTable SelectJC(string text, string serverNo)
        {
            return RmSql.Query("select t.server_no, t.server_name, t.server_id as type_id, c.code_name as type_name from t_rm_vip_storedinfo t left join t_bd_base_code c on c.type_no = 'JC' and c.code_id = t.server_id where (t.server_no like @p0 or t.server_name like @p0) and (@p1 = '' or t.server_no = @p1) and isnull(t.stop_flag, '0') <> '1' order by t.server_no", "%" + (text ?? "") + "%", serverNo ?? "");
        }

        /// <summary>The number is taken (in the branch, "" any).</summary>
        public bool Exists(string serverNo, string branchNo)
        {
            return RmSql.Any("select 1 from t_rm_vip_storedinfo where server_no = @p0 and (@p1 = '' or branch_no = @p1)", serverNo, branchNo ?? "");
        }

        private static readonly string[] Columns =
        {
            "server_name", "server_id", "service_id", "stored_flag", "begin_flag", "begin_date", "end_date", "valid_days", "consum_count", "consum_amt", "cost_amt", "single_cost_amt",
            "return_rate", "bonus_type", "bonus_value", "send_flag", "send_count", "stop_flag", "demo_flag", "dpfm_type", "branch_no", "limit_sendbranch", "limit_usebranch",
            "limit_use_day", "limit_use_month", "gift_sheet_no", "is_sync_online", "memo", "oper_id", "oper_date", "oper_lastid", "oper_lastdate"
        };

        /// <summary>Adds a plan; an existing number is refused.</summary>
        public bool InsertNewRecords(t_rm_vip_storedinfo m)
        {
            if (Exists(m.server_no, "")) return false;
            m.oper_date = DateTime.Now;
            m.oper_lastdate = DateTime.Now;
            return RmSql.Run(RmSql.InsertOf("t_rm_vip_storedinfo", m, new[] { "server_no" }.Concat(Columns).ToArray())) > 0;
        }

        public bool UpRecords(t_rm_vip_storedinfo m)
        {
            m.oper_lastdate = DateTime.Now;
            return RmSql.Run(RmSql.UpdateOf("t_rm_vip_storedinfo", m, new[] { "server_no" }, Columns)) > 0;
        }

        /// <summary>Deletes the plan of the branch ("" any) with its goods and branches.</summary>
        public int Delete(string serverNo, string branchNo)
        {
            string err = "";
            return RmSql.Tran(new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("delete from t_rm_vip_storedinfo_item where server_no = @p0", serverNo),
                RmSql.St("delete from t_rm_vip_storedinfo_branch where server_no = @p0", serverNo),
                RmSql.St("delete from t_rm_vip_storedinfo where server_no = @p0 and (@p1 = '' or isnull(branch_no, '') = @p1)", serverNo, branchNo ?? "")
            }, ref err) ? 1 : 0;
        }

        /// <summary>The plan's goods of a kind (0 the plan's, 1 given with it).</summary>
        public DataTable GetPlanItemInfoByID(string serverNo, int kind)
        {
            return RmSql.Query("select s.item_no, i.item_subno, i.item_name, i.unit_no, i.sale_price, s.real_qty, s.valid_price, s.sub_amt, s.consume_deduct, i.item_size, c.item_clsname, b.item_brandname, s.item_barcode from t_rm_vip_storedinfo_item s left join t_bd_item_info i on i.item_no = s.item_no"
                + " left join t_bd_item_cls c on c.item_clsno = i.item_clsno left join t_bd_item_brand b on b.item_brand = i.item_brand where s.server_no = @p0 and s.item_kind = @p1 order by s.item_no", serverNo, kind);
        }

        private static void InsertItems(string serverNo, DataTable rows, int kind)
        {
            var st = new List<KeyValuePair<string, SqlParameter[]>>();
            foreach (DataRow r in (rows ?? new DataTable()).Rows)
            {
                if (r.RowState == DataRowState.Deleted) continue;
                Func<string, string> s = c => rows.Columns.Contains(c) ? RmSql.Str(r[c]) : "";
                if (s("item_no") == "") continue;
                st.Add(RmSql.St("insert into t_rm_vip_storedinfo_item (server_no, item_kind, item_no, real_qty, valid_price, sub_amt, consume_deduct, item_barcode) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                    serverNo, kind, s("item_no"), RmSql.Dec(s("real_qty")), RmSql.Dec(s("valid_price")), RmSql.Dec(s("sub_amt")), s("consume_deduct") == "True" ? 1 : RmSql.Dec(s("consume_deduct")), s("item_barcode")));
            }
            DAL.DBHelper.ExecuteSqlTran(st);
        }

        public void InsertNewRecordItemInfos(string serverNo, DataTable rows)
        {
            InsertItems(serverNo, rows, 0);
        }

        public void InsertNewRecordItemInfosPro(string serverNo, DataTable rows)
        {
            InsertItems(serverNo, rows, 1);
        }

        public void RemoveRecordItemInfos(string serverNo)
        {
            RmSql.Exec("delete from t_rm_vip_storedinfo_item where server_no = @p0", serverNo);
        }

        /// <summary>The plan's branches of a flag ("0" recharge, "1" use).</summary>
        public DataTable GetStoredBranch(string serverNo, string flag)
        {
            return RmSql.Query("select s.branch_no, b.branch_name from t_rm_vip_storedinfo_branch s left join t_bd_branch_info b on b.branch_no = s.branch_no where s.server_no = @p0 and s.branch_flag = @p1 order by s.branch_no", serverNo, flag);
        }

        /// <summary>Replaces the plan's branches of the flag with the table's branch_no (null: clears them); save is true for a new plan, false for one saved again.</summary>
        public void UpdateStoredBranch(string serverNo, string flag, DataTable branches, bool save)
        {
            var st = new List<KeyValuePair<string, SqlParameter[]>> { RmSql.St("delete from t_rm_vip_storedinfo_branch where server_no = @p0 and branch_flag = @p1", serverNo, flag) };
            if (branches != null)
            {
                foreach (DataRow r in branches.Rows)
                {
                    if (r.RowState == DataRowState.Deleted || RmSql.Str(r["branch_no"]) == "") continue;
                    st.Add(RmSql.St("insert into t_rm_vip_storedinfo_branch (server_no, branch_flag, branch_no) values (@p0, @p1, @p2)", serverNo, flag, RmSql.Str(r["branch_no"])));
                }
            }
            DAL.DBHelper.ExecuteSqlTran(st);
        }

        /// <summary>The services in use (t_bd_service_info: service_id, service_name) whose id or name contains the text.</summary>
        public DataTable GetServiceInfo(string text, string branchNo, string operId, bool isAreaOper, string areaNo, string tradeType, string dataGrantBranch)
        {
            return RmSql.Query("select service_id, service_name, group_id, branch_no from t_bd_service_info where isnull(service_status, '1') = '1' and (service_id like @p0 or service_name like @p0) order by service_id", "%" + (text ?? "") + "%");
        }

        /// <summary>The goods of a code or barcode with its class and brand names; null with a message when unknown.</summary>
        public DataRow GetItemInfo(string code, string other, string branchNo, ref string msg)
        {
            DataRow r = BdSql.First(RmSql.Query("select i.item_no, i.item_subno, i.item_name, i.item_size, i.unit_no, i.sale_price, i.sale_price as valid_price, c.item_clsname, b.item_brandname from t_bd_item_info i left join t_bd_item_cls c on c.item_clsno = i.item_clsno left join t_bd_item_brand b on b.item_brand = i.item_brand where i.item_no = @p0 or i.item_subno = @p0", code));
            if (r == null) msg = "商品[" + code + "]不存在！";
            return r;
        }

        /// <summary>The batches (item_no, item_barcode of t_im_barcode_stock) of the goods among the codes: those goods are batch goods.</summary>
        public DataTable ValidateiItemBarcodeInfos(string[] codes)
        {
            var ps = new List<SqlParameter>();
            string list = RmSql.In("c", codes, ps);
            return DAL.DBHelper.GetData("select distinct item_no, item_barcode from t_im_barcode_stock where item_no in (" + list + ")", ps.ToArray());
        }
    }
}
