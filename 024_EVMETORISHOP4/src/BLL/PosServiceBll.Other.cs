using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using EVMETOR.ISHOP4.BLL;
using JalviNo.CalteNo.Application.Core;
using Newtonsoft.Json;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// POS 其它查询: member goods and certificates, count packages, stores and their merchant numbers, promotion
    /// plans, stock, the operator log and the cashier's WeChat login.
    /// </summary>
    public partial class PosServiceBll
    {
        /// <summary>积分兑换商品 rules with what the card already took under each in its period (taken_num).</summary>
        private const string VipGoodSql = "select g.*, i.item_name, isnull((select sum(f.vg_num) from t_rm_vip_good_flow f where f.card_id = @card and f.item_no = g.item_no"
            + " and (g.vg_bdate is null or f.oper_date >= g.vg_bdate) and (g.vg_edate is null or f.oper_date <= g.vg_edate)), 0) as taken_num"
            + " from t_rm_vip_good g left join t_bd_item_info i on i.item_no = g.item_no where ";

        public DataTable GetVipGoodsByItemNoAndCardId(string[] item_no, string cardId)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@card", cardId ?? "") };
            return Query(VipGoodSql + "g.item_no in (" + BdSql.In("i", item_no ?? new string[0], ps) + ") order by g.item_no, g.flow_id", ps.ToArray());
        }

        public DataTable GetVipGoodsByFlowIdAndCardId(decimal[] flow_id, string cardId)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@card", cardId ?? "") };
            string ids = flow_id == null || flow_id.Length == 0 ? "NULL" : string.Join(",", flow_id.Select((id, n) => { ps.Add(new SqlParameter("@f" + n, id)); return "@f" + n; }));
            return Query(VipGoodSql + "g.flow_id in (" + ids + ") order by g.flow_id", ps.ToArray());
        }

        /// <summary>会员证件: the card's certificates that can still be used, with their kind.</summary>
        public DataTable GetVipCertificate(string cardId)
        {
            return RmSql.Query("select g.*, b.memo as cert_name, b.cert_type from t_rm_gift_certificate g left join t_rm_giftcert_baseinfo b on b.cert_code = g.cert_code where g.card_id = @p0 and g.status = '1' and (g.end_date is null or g.end_date >= getdate()) order by g.end_date", cardId ?? "");
        }

        /// <summary>新办卡赠礼: the certificates the card was given on the day it was opened.</summary>
        public DataTable GetNewCardSendCouponInfo(string cardId)
        {
            return RmSql.Query("select g.*, b.memo as cert_name, b.cert_type from t_rm_gift_certificate g join t_rm_vip_info v on v.card_id = g.card_id left join t_rm_giftcert_baseinfo b on b.cert_code = g.cert_code"
                + " where g.card_id = @p0 and g.oper_date >= v.oper_date and g.oper_date < dateadd(day, 1, v.oper_date) order by g.giftcert_no", cardId ?? "");
        }

        /// <summary>老会员消费记录: the card's sale lines, newest first; with vipType only while the card is of that type.</summary>
        public DataTable GetOldSaleFlowNew(string vipType, string card_id)
        {
            return RmSql.Query("select f.*, i.item_name from t_rm_saleflow f join t_rm_vip_info v on v.card_id = f.card_id left join t_bd_item_info i on i.item_no = f.item_no where f.card_id = @p0 and (@p1 = '' or v.card_type = @p1) order by f.oper_date desc, f.flow_id",
                card_id ?? "", (vipType ?? "").Trim());
        }

        /// <summary>积次积包已购: the card's counts bought as part of a package (t_rm_vip_stored_package), with the package.</summary>
        public DataTable GetJiCiPackageBought(string branchNo, string cardId, string oper_id)
        {
            return RmSql.Query("select p.package_no, p.qty as package_qty, v.*, s.server_name from t_rm_vip_stored v join t_rm_vip_stored_package p on p.server_no = v.server_no left join t_rm_vip_storedinfo s on s.server_no = v.server_no"
                + " where v.card_id = @p0 and (@p1 = '' or v.branch_no = @p1) order by p.package_no, v.flow_id", cardId ?? "", branchNo ?? "");
        }

        /// <summary>
        /// 积次积包可升级: table "Bought", the counts sold on sheetNo, and table "Upgradable", the running plans of the
        /// store priced at minMoney or more.
        /// </summary>
        public DataSet GetJiCiPackageUpgradable(string branchNo, string sheetNo, decimal minMoney)
        {
            DataTable bought = RmSql.Query("select v.*, s.server_name, s.consum_amt from t_rm_vip_stored v left join t_rm_vip_storedinfo s on s.server_no = v.server_no where v.send_flowno = @p0 order by v.flow_id", sheetNo ?? "");
            bought.TableName = "Bought";
            DataTable plans = Query("select s.* from t_rm_vip_storedinfo s where" + PlanInStore + " and isnull(s.consum_amt, 0) >= @min order by s.consum_amt, s.server_no",
                new SqlParameter("@b", branchNo ?? ""), new SqlParameter("@min", minMoney));
            plans.TableName = "Upgradable";
            var ds = new DataSet();
            ds.Tables.Add(bought);
            ds.Tables.Add(plans);
            return ds;
        }

        #region 门店与商户号

        /// <summary>自营或加盟门店 (trade_type 0 / 1), within the area when one is given.</summary>
        public bool GetBranchChainModeInfo(string branch_no, string area_no)
        {
            return RmSql.Any("select 1 from t_bd_branch_info where branch_no = @p0 and trade_type in ('0', '1') and (@p1 = '' or area = @p1)", branch_no ?? "", area_no ?? "");
        }

        /// <summary>所有集团: the main merchant number (wx_shopid, main 1) and every other one the stores are registered under.</summary>
        public DataTable GetAllShopId()
        {
            return RmSql.Query("select sys_var_value, '1' as main from t_sys_system where sys_var_id = 'wx_shopid' and isnull(sys_var_value, '') <> '' "
                + "union select distinct shopid, '0' from t_sys_branch_shopid where isnull(shopid, '') <> '' and shopid not in (select sys_var_value from t_sys_system where sys_var_id = 'wx_shopid') order by main desc, sys_var_value");
        }

        /// <summary>The merchant numbers of the store the card belongs to.</summary>
        public DataTable GetSubShopidByCardId(string cardId)
        {
            return RmSql.Query("select s.* from t_sys_branch_shopid s join t_rm_vip_info v on v.branch_no = s.branch_no where v.card_id = @p0", cardId ?? "");
        }

        /// <summary>The merchant number of the store the payment orderno was taken in ("" when unknown).</summary>
        public string GetWXShopId(string orderno)
        {
            return RmSql.Str(RmSql.Scalar("select s.shopid from t_sys_branch_shopid s where s.branch_no = (select max(p.branch_no) from t_rm_payflow p where p.flow_no = @p0)", orderno ?? ""));
        }

        #endregion

        /// <summary>
        /// 促销方案查询: the approved plans running at some time in the period, of the store (own or listed), of
        /// plan_no and naming item_no when given.
        /// </summary>
        public DataTable GetPromotionPlanQuery(DateTime beginDate, DateTime endDate, string plan_no, string item_no, string branch_no)
        {
            return RmSql.Query("select m.* from t_rm_plan_master m where m.approve_flag = '1' and m.stop_date is null and m.end_date >= @p0 and m.begin_date <= @p1"
                + " and (@p2 = '' or m.plan_no = @p2) and (@p4 = '' or m.oper_branch = @p4 or exists (select 1 from t_rm_plan_branch b where b.plan_no = m.plan_no and b.branch_no = @p4))"
                + " and (@p3 = '' or exists (select 1 from t_rm_plan_detail d where d.plan_no = m.plan_no and d.rule_para like 'ITEM%' and d.rule_val = @p3)) order by m.plan_no",
                beginDate, endDate, plan_no ?? "", item_no ?? "", branch_no ?? "");
        }

        /// <summary>库存: the store's stock of the items (numbers joined with ','), one entry an item held.</summary>
        public List<Dictionary<string, object>> FindStockByItemNos(string itemNos, string operId, string branchNo)
        {
            var ps = new List<SqlParameter> { new SqlParameter("@b", branchNo ?? "") };
            DataTable dt = Query("select item_no, branch_no, stock_qty from t_im_branch_stock where branch_no = @b and item_no in (" + BdSql.In("i", BdSql.Split(itemNos), ps) + ") order by item_no", ps.ToArray());
            return dt.Rows.Cast<DataRow>().Select(r => dt.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c] == DBNull.Value ? null : r[c])).ToList();
        }

        /// <summary>操作日志 from the till.</summary>
        public void GetOperLog(string trans_no, string description, string modify_type, string modify_values, string table_name, string memo, string oper_id, string computer_name, string branch_no)
        {
            new SYSOperatorLogBll().Insert(new EVMETOR.ISHOP4.MODEL.t_sys_operator_log
            {
                oper_date = DateTime.Now, trans_no = trans_no, description = description, modify_type = modify_type, modify_values = modify_values,
                table_name = table_name, memo = memo, oper_id = oper_id, computer_name = computer_name, branch_no = branch_no
            });
        }

        /// <summary>收银员微信登录: the cashier's openid (no other operator keeps it); Data the operators bound (0: unknown cashier).</summary>
        public Result<int> BindCashierLoginWxOpenId(string cashierId, string openId)
        {
            var result = new Result<int>();
            if (!RmSql.Any("select 1 from t_sys_operator where oper_id = @p0", cashierId ?? ""))
            {
                result.SetSysError("收银员不存在");
                return result;
            }
            var statements = new List<KeyValuePair<string, SqlParameter[]>>
            {
                RmSql.St("update t_sys_operator set openid = null where openid = @p0 and oper_id <> @p1", openId ?? "", cashierId),
                RmSql.St("update t_sys_operator set openid = @p0 where oper_id = @p1", openId ?? "", cashierId)
            };
            string err = string.Empty;
            if (RmSql.Tran(statements, ref err))
            {
                result.Data = 1;
            }
            else
            {
                result.SetSysError(err);
            }
            return result;
        }

        /// <summary>工整洗工单同步: every row of every table is kept with its order number (order_no / worder_no column).</summary>
        public bool SaveGzwWOrder(DataSet ds)
        {
            if (ds == null)
            {
                return false;
            }
            DateTime now = DateTime.Now;
            var statements = ds.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>().Select(r => RmSql.St("insert into t_rm_gzw_worder (table_name, order_no, content, oper_date) values (@p0, @p1, @p2, @p3)",
                t.TableName, t.Columns.Contains("order_no") ? Cell(r, "order_no") : t.Columns.Contains("worder_no") ? Cell(r, "worder_no") : "",
                JsonConvert.SerializeObject(t.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c] == DBNull.Value ? null : r[c])), now))).ToList();
            string err = string.Empty;
            return statements.Count > 0 && RmSql.Tran(statements, ref err);
        }

        /// <summary>升级后待上传的历史销售: the time of the newest sale the back office holds ("" when none); the till sends what is later.</summary>
        public string UpgradeHistoryWaitUpload()
        {
            object last = RmSql.Scalar("select max(oper_date) from t_rm_saleflow");
            return last == null || last == DBNull.Value ? string.Empty : Convert.ToDateTime(last).ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
