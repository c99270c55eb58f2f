/*
 * Plain data classes passed between the database, the POS cart and the promotion engine, plus a
 * SQL holder and a screen enum. Most string properties start as empty strings, and list and table
 * properties start as new empty instances, so callers can read them without null checks. The
 * exceptions are classes such as t_rm_plan_gift, PlanDetail and TItemInfo, whose properties start
 * at their type defaults. t_rm_saleflow is the only class with behaviour: a clone for copying or
 * splitting a sale line.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace PubConsole
{
    /// <summary>
    /// 销售流水行（前台购物车的一行）
    /// </summary>
    public class t_rm_saleflow : ICloneable
    {
        /// <summary>
        /// flow_id and the decimal fields start at 0, while sell_way starts as A.
        /// </summary>
        public long flow_id { get; set; }
        public string item_no { get; set; } = string.Empty;
        public string item_name { get; set; } = string.Empty;
        public string item_clsno { get; set; } = string.Empty;
        public string item_brand { get; set; } = string.Empty;
        /// <summary>A 销售，B 退货，C 取消</summary>
        public string sell_way { get; set; } = "A";
        /// <summary>
        /// Quantity and price together define sale_money, which PromotionHelper recomputes as
        /// sale_price times sale_qnty.
        /// </summary>
        public decimal sale_qnty { get; set; }
        public decimal sale_price { get; set; }
        /// <summary>
        /// The price a line goes back to when ResetSaleflow is asked to reset it.
        /// </summary>
        public decimal source_price { get; set; }
        public decimal source_vip_price { get; set; }
        /// <summary>
        /// Kept in step with price and quantity by PromotionHelper; this class never recalculates
        /// it.
        /// </summary>
        public decimal sale_money { get; set; }
        /// <summary>
        /// Set by SetResultToSaleflow and cleared by ResetSaleflow when it resets the price.
        /// </summary>
        public string plan_no { get; set; } = string.Empty;
        /// <summary>优惠类型：dm pq ps pg pv …，空为原价</summary>
        public string spec_flag { get; set; } = string.Empty;
        /// <summary>N 不参与促销</summary>
        public string promote_flag { get; set; } = string.Empty;
        public bool is_sale_gift { get; set; }
        /// <summary>专柜价优先</summary>
        public bool IsPrefer { get; set; }
        /// <summary>
        /// Cleared to 0 when ResetSaleflow resets the price.
        /// </summary>
        public decimal dec_rate { get; set; }
        /// <summary>已被组合促销选中</summary>
        public bool Is_Select { get; set; }
        /// <summary>组合促销组号</summary>
        public int pro_id { get; set; }

        /// <summary>
        /// MemberwiseClone copies every property. All of them are value types or immutable strings,
        /// so changing the copy leaves the original line unchanged.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// 促销方案（一行规则）
    /// </summary>
    public class t_rm_plan_master
    {
        public string plan_no { get; set; } = string.Empty;
        public string plan_name { get; set; } = string.Empty;
        public string plan_desc { get; set; } = string.Empty;
        public int row_id { get; set; }
        public string rule_no { get; set; } = string.Empty;
        public string range_flag { get; set; } = string.Empty;
        public string vip_type { get; set; } = string.Empty;
        public string cross_flag { get; set; } = string.Empty;
        /// <summary>
        /// confirm_date is a plain DateTime and defaults to DateTime.MinValue, while Buy_Start_Time
        /// and Buy_End_Time are nullable and start as null.
        /// </summary>
        public DateTime confirm_date { get; set; }
        public string rule_describe { get; set; } = string.Empty;
        public bool PromoteFlag { get; set; }
        public string branch_no { get; set; } = string.Empty;
        public string Multiple_Flag { get; set; } = string.Empty;
        public string notacc_flag { get; set; } = string.Empty;
        public decimal et_give_qty { get; set; }
        public bool orgi_compute { get; set; }
        public bool orgi_cond { get; set; }
        public bool pub_flag { get; set; }
        public string gift_type { get; set; } = string.Empty;
        public string sect_dis { get; set; } = string.Empty;
        public string over_nodis { get; set; } = string.Empty;
        public string mutex_plan { get; set; } = string.Empty;
        public string no_paywaylist { get; set; } = string.Empty;
        public decimal VipnewInqty { get; set; }
        public string VipNew_Flag { get; set; } = string.Empty;
        /// <summary>卡限量类型 1..7</summary>
        public string card_limit { get; set; } = string.Empty;
        public string Buy_Item { get; set; } = string.Empty;
        public decimal Buy_Qty_Money { get; set; }
        public decimal Add_Qty_Money { get; set; }
        public decimal Result_Price { get; set; }
        public decimal dec_rate { get; set; }
        public decimal vip_limit { get; set; }
        public int limit { get; set; }
        public decimal LowPriceItemDec { get; set; }
        public DateTime? Buy_Start_Time { get; set; }
        public DateTime? Buy_End_Time { get; set; }
        public bool ItemHasLimit { get; set; }
        public int Group_NO { get; set; }
        /// <summary>
        /// The collections and the DtMixRange table are created for each instance, so no two plans
        /// share a list or table.
        /// </summary>
        public List<t_rm_plan_gift> GiftList { get; set; } = new List<t_rm_plan_gift>();
        public List<t_rm_plan_save> SaveList { get; set; } = new List<t_rm_plan_save>();
        public List<string> ExtItems { get; set; } = new List<string>();
        public List<string> OnlItems { get; set; } = new List<string>();
        public List<PlanDetail> Details { get; set; } = new List<PlanDetail>();
        /// <summary>混合计算的指定范围：类型 C/B，编号</summary>
        public DataTable DtMixRange { get; set; } = NewTable("range_type", typeof(string), "range_no", typeof(string));

        /// <summary>
        /// Builds an empty two-column table. t_rm_promotion_dm also uses it for its condition
        /// table.
        /// </summary>
        internal static DataTable NewTable(string c1, Type t1, string c2, Type t2)
        {
            var dt = new DataTable();
            dt.Columns.Add(c1, t1);
            dt.Columns.Add(c2, t2);
            return dt;
        }
    }

    /// <summary>方案赠品（GID/GAM/GQT/GDATE/GSTARDAY）</summary>
    public class t_rm_plan_gift
    {
        /// <summary>
        /// Unlike the plan classes, the string properties here start as null, not empty.
        /// </summary>
        public int ID { get; set; }
        public string RuleNo { get; set; }
        public string RulePara { get; set; }
        public string Type { get; set; }
        public decimal Value { get; set; }
        public decimal Qty { get; set; }
        public string VaildDayMode { get; set; }
        public decimal Start_Day { get; set; }
    }

    /// <summary>方案赠分（SFL/SAM/SDATE）</summary>
    public class t_rm_plan_save
    {
        public int ID { get; set; }
        public string RuleNo { get; set; }
        public string RulePara { get; set; }
        public string Type { get; set; }
        public decimal Value { get; set; }
        public decimal Qty { get; set; }
        public string VaildDayMode { get; set; }
    }

    /// <summary>方案明细行（按 row_id 汇总 ITEM/R/T/G）</summary>
    public class PlanDetail
    {
        /// <summary>
        /// row_id is a decimal here, while t_rm_plan_master.row_id is an int.
        /// </summary>
        public decimal row_id { get; set; }
        public string item_no { get; set; }
        public string item_name { get; set; }
        public decimal discount { get; set; }
        public decimal spec_price { get; set; }
        public decimal buy_qty { get; set; }
        public string group_id { get; set; }
    }

    /// <summary>组合促销的一种组合</summary>
    public class t_rm_promotion_gp
    {
        public string Plan_No { get; set; }
        public string Ex_Group_No { get; set; }
        /// <summary>
        /// Both lists start empty for each new instance.
        /// </summary>
        public List<t_rm_plan_master> LstPromoteItem { get; set; } = new List<t_rm_plan_master>();
        public List<string> LstSameItemGp { get; set; } = new List<string>();
        /// <summary>false 时组内有重复商品，需先核对数量</summary>
        public bool NeedCheck { get; set; } = true;
    }

    /// <summary>DM 单品满额促销</summary>
    public class t_rm_promotion_dm
    {
        public string Plan_No { get; set; }
        public string range_flag { get; set; }
        /// <summary>
        /// The t_val and r_val columns of DtCond are typed decimal, so rows must hold numeric
        /// values.
        /// </summary>
        public List<t_rm_plan_master> ListRange { get; set; } = new List<t_rm_plan_master>();
        /// <summary>金额划段：满 T 减 R</summary>
        public DataTable DtCond { get; set; } = t_rm_plan_master.NewTable("t_val", typeof(decimal), "r_val", typeof(decimal));
    }

    /// <summary>组合促销的一次结果（全部销售行的副本）</summary>
    public class PromPG_saleflow
    {
        /// <summary>
        /// Starts empty for every new result.
        /// </summary>
        public List<t_rm_saleflow> LstPromoteSaleFlow { get; set; } = new List<t_rm_saleflow>();
    }

    /// <summary>参与促销的商品</summary>
    public class TItemInfo
    {
        public string item_no { get; set; }
        public string item_name { get; set; }
        public decimal sale_qty { get; set; }
        public decimal sale_price { get; set; }
        public decimal source_price { get; set; }
        public string plan_no { get; set; }
        /// <summary>
        /// Unlike the other lists, InvolvedSalePlans has no initializer and is null until it is
        /// assigned.
        /// </summary>
        public List<t_rm_plan_master> InvolvedSalePlans { get; set; }
    }

    /// <summary>赠品</summary>
    public class PromoteGift
    {
        public string Plan_No { get; set; }
        public int Row_Id { get; set; }
        public string Item_No { get; set; }
        public string Item_Name { get; set; }
        public decimal Sale_Price { get; set; }
        public string Unit_No { get; set; }
        public string Item_Rem { get; set; }
        public string Item_Subno { get; set; }
        public decimal Gift_Qty { get; set; }
    }

    /// <summary>商品</summary>
    public class t_bd_item_info
    {
        public string item_no { get; set; }
        public string item_clsno { get; set; }
        public string item_brand { get; set; }
    }

    /// <summary>特价/水晶/满减设置</summary>
    public class t_rm_spec_price
    {
        public string sheet_no { get; set; }
        public string cls_no { get; set; }
        public string pp_no { get; set; }
        public decimal reach_val { get; set; }
        public string vip_type { get; set; }
        public string num_flag { get; set; }
        public decimal discount { get; set; }
        public decimal add_val { get; set; }
        public decimal send_val { get; set; }
    }

    /// <summary>方案会员日/特殊日</summary>
    public class t_pub_vip_day
    {
        public string plan_no { get; set; }
        public bool is_vip_day { get; set; }
        public string vip_day_list { get; set; }
        public bool is_spec_day { get; set; }
        public string spec_day_type { get; set; }
        public string spec_valid_type { get; set; }
    }

    /// <summary>
    /// 一条待执行的 SQL 及其参数，由调用方放入自己的事务执行
    /// </summary>
    public class PosSqlClass
    {
        /// <summary>
        /// Params can be passed to the transactional DBHelper.ExecuteSql, which takes parameter
        /// names from the dictionary keys exactly as given.
        /// </summary>
        public string Sql { get; set; }
        /// <summary>
        /// Has no initializer and is null until assigned; DBHelper treats a null dictionary as no
        /// parameters.
        /// </summary>
        public Dictionary<string, object> Params { get; set; }
    }

    /// <summary>
    /// 促销单明细界面的类型
    /// </summary>
    public enum PromDataType
    {
        /// <summary>
        /// The members have no explicit values, so they are numbered from 0 in declaration order,
        /// from JoinItem at 0 to RangeAll at 7.
        /// </summary>
        JoinItem,
        MainItem,
        SendItem,
        SendGift,
        ItemCls,
        ItemPP,
        ClsPP,
        RangeAll
    }
}
