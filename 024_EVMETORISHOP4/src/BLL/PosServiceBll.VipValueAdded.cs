using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 会员增值 (POS): birthday-plan flows, new-member plans, face bindings, the card's specific stored values
    /// (t_rm_vip_specsav: value_type 0 充值, 1 赠送; acc_num the balance) and its credit (挂账) sales.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>生日计划目标会员上传: the rows (plan_no, card_id, branch_no, flow_no, oper_date) into t_vip_birthday_plan_flow.</summary>
        public bool UploadVipBirthdayPlanFlow(DataTable dtFlow)
        {
            if (dtFlow == null || dtFlow.Rows.Count == 0)
            {
                return false;
            }
            var statements = dtFlow.Rows.Cast<DataRow>().Select(r => RmSql.St("insert into t_vip_birthday_plan_flow (plan_no, card_id, branch_no, flow_no, oper_date) values (@p0, @p1, @p2, @p3, @p4)",
                Cell(r, "plan_no"), Cell(r, "card_id"), Cell(r, "branch_no"), Cell(r, "flow_no"), Cell(r, "oper_date") == "" ? DateTime.Now : Convert.ToDateTime(r["oper_date"]))).ToList();
            string err = "";
            if (!RmSql.Tran(statements, ref err))
            {
                throw new InvalidOperationException(err);
            }
            return true;
        }

        /// <summary>是否已享受生日折扣: the card has a birthday-plan flow this year.</summary>
        public bool IsTheMembersEnjoyedABirthdayDiscount(string vipCardId)
        {
            return RmSql.Any("select 1 from t_vip_birthday_plan_flow where card_id = @p0 and oper_date >= @p1 and oper_date < @p2", vipCardId ?? "", new DateTime(DateTime.Today.Year, 1, 1), new DateTime(DateTime.Today.Year + 1, 1, 1));
        }

        /// <summary>
        /// 新会员活动明细: the rules of the listed plans in force today that the card has not yet bought under
        /// (one use per new member).
        /// </summary>
        public DataTable GetNewCustomerPlanDetails(List<string> planNos, string cardId)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@card_id", cardId ?? ""), new SqlParameter("@today", DateTime.Now) };
            string list = RmSql.In("plan", planNos ?? new List<string>(), ps);
            return DAL.DBHelper.GetData("select m.plan_memo, m.rule_no, m.begin_date, m.end_date, d.* from t_rm_plan_master m join t_rm_plan_detail d on d.plan_no = m.plan_no where m.plan_no in (" + list + ") "
                + "and m.approve_flag = '1' and (m.begin_date is null or m.begin_date <= @today) and (m.end_date is null or m.end_date >= @today) and (m.stop_date is null or m.stop_date > @today) "
                + "and not exists (select 1 from t_rm_saleflow s where s.card_id = @card_id and s.plan_no = m.plan_no) order by d.plan_no, d.row_id", ps.ToArray());
        }

        /// <summary>人脸会员: the card the face is bound to, empty when none.</summary>
        public string FaceCardId(string faceId)
        {
            return RmSql.Str(RmSql.Scalar("select card_id from t_rm_vip_face where face_id = @p0", faceId ?? ""));
        }

        /// <summary>人脸会员 (绑定): the card the face is bound to; a face not yet bound is bound to cardId (an existing card).</summary>
        public string FaceCardId_ex(string faceId, string cardId)
        {
            string bound = FaceCardId(faceId);
            if (bound != "" || string.IsNullOrEmpty(faceId) || !RmSql.Any("select 1 from t_rm_vip_info where card_id = @p0", cardId ?? ""))
            {
                return bound;
            }
            RmSql.Exec("insert into t_rm_vip_face (face_id, card_id, oper_date) values (@p0, @p1, @p2)", faceId, cardId, DateTime.Now);
            return cardId;
        }

        /// <summary>
        /// 特殊储值: the card's entries with a balance, in date; for a payment (isPay) only those whose date has begun.
        /// </summary>
        public DataTable GetSpecSavList(string cardId, bool isPay, string branchNo)
        {
            return RmSql.Query("select * from t_rm_vip_specsav where card_id = @p0 and acc_num > 0 and (end_date is null or end_date >= @p1)" + (isPay ? " and (begin_date is null or begin_date <= @p2)" : "") + " order by end_date, flow_id",
                cardId ?? "", DateTime.Today, DateTime.Now);
        }

        /// <summary>可提款储值: the card's stored-value recharges not yet reversed (as RMVipInfoBll.GetReversibleSavList).</summary>
        public DataTable GetReversibleSavList(string cardId)
        {
            return RmSql.Query("select s.* from t_rm_vip_savelist s where s.card_id = @p0 and s.oper_type = 'CZ' and not exists (select 1 from t_rm_vip_savelist r where r.card_id = s.card_id and r.flow_no = s.flow_no and r.oper_type = 'TK') order by s.ope_date desc", cardId ?? "");
        }

        public DataTable GetSpecSav(decimal flowId)
        {
            return RmSql.Query("select * from t_rm_vip_specsav where flow_id = @p0", flowId);
        }

        /// <summary>特殊储值 of the entries listed ('123','456').</summary>
        public DataTable GetSpecSavByFlowNo(string specSavFlowIds)
        {
            return QueryIn("select * from t_rm_vip_specsav where cast(flow_id as varchar(20)) in ({0}) order by flow_id", specSavFlowIds);
        }

        /// <summary>充值储值: the entries a stored-value flow created.</summary>
        public DataTable GetSpecSavPayFlow(string flowNo)
        {
            return RmSql.Query("select * from t_rm_vip_specsav where savelist_flowno = @p0 order by flow_id", flowNo ?? "");
        }

        /// <summary>退款储值: the entries of a recharge flow that has been reversed (a TK flow of that number).</summary>
        public DataTable GetReturnSpecSavPayFlow(string flowNo)
        {
            return RmSql.Query("select s.* from t_rm_vip_specsav s where s.savelist_flowno = @p0 and exists (select 1 from t_rm_vip_savelist r where r.flow_no = @p0 and r.oper_type = 'TK') order by s.flow_id", flowNo ?? "");
        }

        /// <summary>挂账销售: the sale lines of the credit sales listed, with the customer and payment state.</summary>
        public DataTable GetGZSaleFlow(string flowNos)
        {
            return QueryIn("select s.*, g.cust_name, g.cust_tel, g.sale_amt, g.pay_flag, g.payed_amt from t_rm_saleflow s join t_rm_gzcustomer g on g.flow_no = s.flow_no where s.flow_no in ({0}) order by s.flow_no, s.flow_id", flowNos);
        }
    }
}
