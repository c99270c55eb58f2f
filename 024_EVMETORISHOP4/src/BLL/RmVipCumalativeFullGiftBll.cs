using System;
using System.Data;
using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 会员累积买满赠单 (t_rm_vipcumalativefullgift_master / _detail: buying buy_qty of the goods over time gives
    /// gift_qty of the gift rows). p_approve_flag "1" suspends an approved sheet.
    /// </summary>
    public class RmVipCumalativeFullGiftBll : RmVipSheetBll<t_rm_vipcumalativefullgift_master>
    {
        public RmVipCumalativeFullGiftBll()
            : base("t_rm_vipcumalativefullgift_master", "t_rm_vipcumalativefullgift_detail", "sheet_memo", "begin_date", "end_date", "vip_type", "range_flag", "branch_list", "oper_branch", "oper_date", "oper_man", "buy_qty", "gift_qty", "plus_no")
        {
        }

        /// <summary>
        /// The list's grid (VipCumalativeFullGift) also reads vip_type_name (the type's name, else the types as held: Y, N,
        /// ALL), approve_man / approve_date (the approval) and proc_name / proc_date (the last to approve or stop it).
        /// </summary>
        protected override string ListColumns
        {
            get
            {
                return "m.*, o.oper_name, isnull((select t.type_name from t_rm_vip_type t where t.type_id = m.vip_type), m.vip_type) as vip_type_name, "
                    + "m.confirm_man as approve_man, m.confirm_date as approve_date, isnull(m.stop_man, m.confirm_man) as proc_name, isnull(m.stop_date, m.confirm_date) as proc_date";
            }
        }

        /// <summary>The buy rows (isSend false) with the range's own columns, or the gift rows (true), which are goods.</summary>
        public DataTable GetDetail(string sheetNo, string rangeFlag, bool isSend)
        {
            return OwnColumns(Named(sheetNo, isSend ? "1" : "0"), isSend ? "I" : rangeFlag);
        }

        /// <summary>The page marks its gift rows with var_value 2 (buy rows 0): they are saved as the gift rows (send_flag "1").</summary>
        public override bool SavaData(t_rm_vipcumalativefullgift_master m, DataTable rows, ref string msg)
        {
            foreach (DataRow r in rows.Select("var_value = 2"))
            {
                r["send_flag"] = "1";
            }
            return base.SavaData(m, rows, ref msg);
        }

        public string GetPApproveFlag(string sheetNo)
        {
            return RmSql.Str(RmSql.Scalar("select isnull(p_approve_flag, '0') from t_rm_vipcumalativefullgift_master where sheet_no = @p0", StoredSheetNo(sheetNo)));
        }

        /// <summary>挂起: suspends an approved sheet.</summary>
        public bool GqSheet(string sheetNo, string operId)
        {
            return RmSql.Exec("update t_rm_vipcumalativefullgift_master set p_approve_flag = '1' where sheet_no = @p0 and approve_flag = '1' and isnull(p_approve_flag, '0') <> '1'", StoredSheetNo(sheetNo)) > 0;
        }

        /// <summary>恢复: resumes a suspended sheet.</summary>
        public bool HfSheet(string sheetNo, string operId)
        {
            return RmSql.Exec("update t_rm_vipcumalativefullgift_master set p_approve_flag = '0' where sheet_no = @p0 and approve_flag = '1' and p_approve_flag = '1'", StoredSheetNo(sheetNo)) > 0;
        }

        /// <summary>The sheet needs a buy quantity, a gift quantity, buy rows and gift rows; the first fault in <paramref name="msg"/>.</summary>
        public void CheckData(t_rm_vipcumalativefullgift_master m, DataTable rows, ref string msg)
        {
            if ((m.buy_qty ?? 0) <= 0) { msg = "累积购买数量必须大于0！"; return; }
            if ((m.gift_qty ?? 0) <= 0) { msg = "赠送数量必须大于0！"; return; }
            if (m.begin_date > m.end_date) { msg = "开始日期不能大于结束日期！"; return; }
            if (rows == null || rows.Rows.Count == 0) msg = "请录入单据明细！";
        }
    }
}
