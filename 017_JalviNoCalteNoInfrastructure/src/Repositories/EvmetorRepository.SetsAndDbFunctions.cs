/*
 * Declares part of the EvmetorRepository context: a long run of DbSet properties through which
 * Entity Framework 6 exposes each entity type for LINQ queries and change tracking, plus entry
 * points into database-side code. Two store functions, fn_get_item_tax and fn_get_sale_price, are
 * declared as stub methods that work only inside LINQ-to-Entities queries. RegisterAsFunction maps
 * them into the model through the CodeFirstStoreFunctions convention, and queries that call them
 * cannot be translated unless that mapping happened while the model was built. Two stored
 * procedures are run directly through Database.ExecuteSqlCommand: one takes no arguments, and the
 * other binds fourteen named SqlParameters and turns absent values into SQL NULL. Every member
 * uses the same context instance, so entities loaded through these sets are tracked and saved by
 * that context's SaveChanges.
 */
using CodeFirstStoreFunctions;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Entity.ProductCollect;
using JalviNo.CalteNo.Entity.Vip;
using System;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Web;

namespace JalviNo.CalteNo.Infrastructure.Repositories
{
    /// <summary>
    /// 存储仓储类
    /// </summary>
    public partial class EvmetorRepository : EvmetorDbContext
    {
        /// <summary>
        /// 储蓄券款流水
        /// </summary>
        public virtual DbSet<t_vip_certbags_flow> t_vip_certbags_flow { get; set; }

        /// <summary>
        /// 手动加入会员
        /// </summary>
        public virtual DbSet<t_vip_init_member_type> t_vip_init_member_type { get; set; }
        /// <summary>
        /// VIP调整积分档案
        /// </summary>
        public virtual DbSet<t_rm_vip_info_spec_mombaby> t_rm_vip_info_spec_mombaby { get; set; }

        /// <summary>
        /// 积分兑礼券
        /// </summary>
        public virtual DbSet<t_rm_gift_certificate> t_rm_gift_certificate { get; set; }

        /// <summary>
        /// 普通方案
        /// </summary>
        public virtual DbSet<t_vip_normal_cert> t_vip_normal_cert { get; set; }
        /// <summary>
        /// 促销方案
        /// </summary>
        public virtual DbSet<t_vip_mk_plan_cert> t_vip_mk_plan_cert { get; set; }

        /// <summary>
        /// 宝宝分段
        /// </summary>
        public virtual DbSet<t_vip_baby_section_set> t_vip_baby_section_set { get; set; }

        /// <summary>
        /// 专享价
        /// </summary>
        public virtual DbSet<t_rm_vip_speprice_master> t_rm_vip_speprice_master { get; set; }
        /// <summary>
        /// 专享价明细
        /// </summary>
        public virtual DbSet<t_rm_vip_speprice_detail> t_rm_vip_speprice_detail { get; set; }

        /// <summary>
        /// 专享价店铺
        /// </summary>
        public virtual DbSet<t_rm_vip_speprice_branch> t_rm_vip_speprice_branch { get; set; }
        /// <summary>
        /// 专享价流向店铺
        /// </summary>
        public virtual DbSet<t_rm_vip_speprice_saleflow> t_rm_vip_speprice_saleflow { get; set; }

        /// <summary>
        /// 客户档案
        /// </summary>
        public virtual DbSet<t_cus_info_ff> t_cus_info_ff { get; set; }

        /// <summary>
        /// 送券方案类型设定
        /// </summary>
        public virtual DbSet<t_vip_ls_plan_master> t_vip_ls_plan_master { get; set; }
        /// <summary>
        /// 送券方案券种设定
        /// </summary>
        public virtual DbSet<t_vip_ls_statistics_cert> t_vip_ls_statistics_cert { get; set; }
        /// <summary>
        /// 送券方案应用门店
        /// </summary>
        public virtual DbSet<t_vip_ls_plan_branch> t_vip_ls_plan_branch { get; set; }
        /// <summary>
        /// 送券方案送券方式
        /// </summary>
        public virtual DbSet<t_vip_ls_send_cert> t_vip_ls_send_cert { get; set; }

        /// <summary>
        /// 营销方式
        /// </summary>
        public virtual DbSet<t_vip_yx_model> t_vip_yx_model { get; set; }

        /// <summary>
        /// 导购业绩提成明细
        /// </summary>
        public virtual DbSet<t_vip_saleman_deduct_detail> t_vip_saleman_deduct_detail { get; set; }
        /// <summary>
        /// 营业员业绩提成明细设置
        /// </summary>
        public virtual DbSet<t_vip_saleman_deduct_set> t_vip_saleman_deduct_set { get; set; }
        /// <summary>
        /// 导购业绩提成分析历史（相关类型）
        /// </summary>
        public virtual DbSet<t_vip_saleman_deduct_type> t_vip_saleman_deduct_type { get; set; }

        /// <summary>
        /// 销售商品的有效天数
        /// </summary>
        public virtual DbSet<t_vip_item_useday> t_vip_item_useday { get; set; }

        /// <summary>
        /// 促销方案
        /// </summary>
        public virtual DbSet<t_vip_mk_plan_master> t_vip_mk_plan_master { get; set; }

        /// <summary>
        /// 技师档案表
        /// </summary>
        public virtual DbSet<t_bd_technician_info> t_bd_technician_info { get; set; }
        /// <summary>
        /// 技师等级是单
        /// </summary>
        public virtual DbSet<t_bd_technician_grade> t_bd_technician_grade { get; set; }
        /// <summary>
        /// Has no summary of its own; the comment just above belongs to t_bd_technician_grade. Like
        /// every set here, EF6 assigns this property when the context is constructed, because it
        /// has a public setter, so callers never create it themselves.
        /// </summary>
        public virtual DbSet<t_rm_vip_stored_iteminfo> t_rm_vip_stored_iteminfo { get; set; }
        /// <summary>
        /// 储值设置
        /// </summary>
        public virtual DbSet<t_rm_vip_stored_package> t_rm_vip_stored_package { get; set; }
        /// <summary>
        /// 组合项目明细
        /// </summary>
        public virtual DbSet<t_rm_vip_packageinfo_detail> t_rm_vip_packageinfo_detail { get; set; }
        /// <summary>
        /// 组合项目档案
        /// </summary>
        public virtual DbSet<t_rm_vip_packageinfo> t_rm_vip_packageinfo { get; set; }
        /// <summary>
        /// 储值项目
        /// </summary>
        public virtual DbSet<t_rm_vip_stored_item> t_rm_vip_stored_item { get; set; }
        /// <summary>
        /// 储值方案表
        /// </summary>
        public virtual DbSet<t_rm_vip_stored> t_rm_vip_stored { get; set; }

        /// <summary>
        /// 机构参数表
        /// </summary>
        public virtual DbSet<t_sys_branch_option> t_sys_branch_option { get; set; }

        /// <summary>
        /// Set for t_sys_pos_status, with no summary; it is virtual, so a test context can override
        /// it with an in-memory set.
        /// </summary>
        public virtual DbSet<t_sys_pos_status> t_sys_pos_status { get; set; }

        /// <summary>
        /// 货号分档设置
        /// </summary>
        public virtual DbSet<t_im_divisionofgoods_master> t_im_divisionofgoods_master { get; set; }
        /// <summary>
        /// 货号分档设置明细
        /// </summary>
        public virtual DbSet<t_im_divisionofgoods_detail> t_im_divisionofgoods_detail { get; set; }

        /// <summary>
        /// 配送计划有关设置
        /// </summary>
        public virtual DbSet<t_im_autoplan_set> t_im_autoplan_set { get; set; }

        /// <summary>
        /// 个性化权限设置
        /// </summary>
        public virtual DbSet<t_sys_customize_grant> t_sys_customize_grant { get; set; }

        /// <summary>
        /// 买补差价金结算明细
        /// </summary>
        public virtual DbSet<t_fm_recpay_dz_detail> t_fm_recpay_dz_detail { get; set; }

        /// <summary>
        /// The summary below this line describes t_im_batch_out, not this set, so this set for
        /// t_im_batch_suspend has no description of its own.
        /// </summary>
        public virtual DbSet<t_im_batch_suspend> t_im_batch_suspend { get; set; }
        /// <summary>
        /// 批次停用
        /// </summary>
        public virtual DbSet<t_im_batch_out> t_im_batch_out { get; set; }

        /// <summary>
        /// 批次库存
        /// </summary>
        public virtual DbSet<t_im_batch> t_im_batch { get; set; }

        /// <summary>
        /// 批次断点
        /// </summary>
        public virtual DbSet<t_sys_batch_breakpoint> t_sys_batch_breakpoint { get; set; }

        /// <summary>
        /// These three t_rm_vip_baby_* sets have no summaries; each is an ordinary queryable set,
        /// and its queries run against the database only when they are enumerated.
        /// </summary>
        public virtual DbSet<t_rm_vip_baby_milkstage> t_rm_vip_baby_milkstage { get; set; }
        public virtual DbSet<t_rm_vip_baby_weight> t_rm_vip_baby_weight { get; set; }
        public virtual DbSet<t_rm_vip_baby_diapersize> t_rm_vip_baby_diapersize { get; set; }

        /// <summary>
        /// 会员分组表
        /// </summary>
        public virtual DbSet<t_rm_vip_group> t_rm_vip_group { get; set; }
        /// <summary>
        /// 会员分组明细表
        /// </summary>
        public virtual DbSet<t_rm_vip_group_detail> t_rm_vip_group_detail { get; set; }
        /// <summary>
        /// 项目配套设置
        /// </summary>
        public virtual DbSet<t_bd_item_match> t_bd_item_match { get; set; }

        /// <summary>
        /// 会员预约表
        /// </summary>
        public virtual DbSet<t_rm_vip_appointment> t_rm_vip_appointment { get; set; }

        /// <summary>
        /// 过渡方案方式
        /// </summary>
        public virtual DbSet<t_vip_gt_model> t_vip_gt_model { get; set; }

        /// <summary>
        /// 过渡方案主表
        /// </summary>
        public virtual DbSet<t_vip_gt_plan_master> t_vip_gt_plan_master { get; set; }

        /// <summary>
        /// 客户过渡方案明细
        /// </summary>
        public virtual DbSet<t_vip_gt_plan_detail> t_vip_gt_plan_detail { get; set; }

        /// <summary>
        /// 技师过渡表
        /// </summary>
        public virtual DbSet<t_vip_ta_flow_master> t_vip_ta_flow_master { get; set; }

        /// <summary>
        ///技师过渡表明细
        /// </summary>
        public virtual DbSet<t_vip_ta_flow_detail> t_vip_ta_flow_detail { get; set; }

        /// <summary>
        /// 配送流水表
        /// </summary>
        public virtual DbSet<t_vip_allocation_flow> t_vip_allocation_flow { get; set; }

        /// <summary>
        /// Set for t_sys_branch_cashierstyle, with no summary, placed between the 配送流水表 set and the
        /// 机构支持类型 set.
        /// </summary>
        public virtual DbSet<t_sys_branch_cashierstyle> t_sys_branch_cashierstyle { get; set; }

        /// <summary>
        /// 机构支持类型
        /// </summary>
        public virtual DbSet<t_sys_branch_formatsupport> t_sys_branch_formatsupport { get; set; }

        /// <summary>
        /// 健档方案
        /// </summary>
        public virtual DbSet<t_vip_jd_plan_master> t_vip_jd_plan_master { get; set; }

        /// <summary>
        /// 健档方案明细
        /// </summary>
        public virtual DbSet<t_vip_jd_plan_cert> t_vip_jd_plan_cert { get; set; }

        /// <summary>
        /// 商品说明书表
        /// </summary>
        public virtual DbSet<t_bd_item_instructions> t_bd_item_instructions { get; set; }

        /// <summary>
        /// 代替育推迟赠券方案
        /// </summary>
        public virtual DbSet<t_vip_ws_plan_master> t_vip_ws_plan_master { get; set; }
        /// <summary>
        /// 代替育推迟赠券方案项目设置
        /// </summary>
        public virtual DbSet<t_vip_ws_plan_project> t_vip_ws_plan_project { get; set; }
        /// <summary>
        /// 代替育推迟赠券方案赠券设置
        /// </summary>
        public virtual DbSet<t_vip_ws_plan_cert> t_vip_ws_plan_cert { get; set; }
        /// <summary>
        /// 代替育推迟赠券方案领用储值设置
        /// </summary>
        public virtual DbSet<t_vip_ws_plan_stored> t_vip_ws_plan_stored { get; set; }
        /// <summary>
        /// 代替育推迟赠券方案会员设置
        /// </summary>
        public virtual DbSet<t_vip_ws_plan_vip> t_vip_ws_plan_vip { get; set; }
        /// <summary>
        /// 代替育赠券项目设置
        /// </summary>
        public virtual DbSet<t_vip_ws_plan_items> t_vip_ws_plan_items { get; set; }

        /// <summary>
        /// t_sys_webuser and t_sys_oper_web are two separate entity sets, each with its own DbSet;
        /// a change made through one is saved on its own type only.
        /// </summary>
        public virtual DbSet<t_sys_webuser> t_sys_webuser { get; set; }
        public virtual DbSet<t_sys_oper_web> t_sys_oper_web { get; set; }

        /// <summary>
        /// Set for t_wm_sheet_detail_origin, with no summary; like every set, it is queryable only
        /// while this context has not been disposed.
        /// </summary>
        public virtual DbSet<t_wm_sheet_detail_origin> t_wm_sheet_detail_origin { get; set; }

        /// <summary>
        /// 会员白图
        /// </summary>
        public virtual DbSet<t_bd_phone_pitures> t_bd_phone_pitures { get; set; }

        /// <summary>
        /// 客户端识别人脸记录
        /// </summary>
        public virtual DbSet<t_sys_face_rec> t_sys_face_rec { get; set; }

        /// <summary>
        /// 复购方案
        /// </summary>
        public virtual DbSet<t_vip_repurchase_plan_buyset> t_vip_repurchase_plan_buyset { get; set; }
        /// <summary>
        /// 复购方案券种设置
        /// </summary>
        public virtual DbSet<t_vip_repurchase_plan_cert> t_vip_repurchase_plan_cert { get; set; }
        /// <summary>
        /// 复购方案检查项
        /// </summary>
        public virtual DbSet<t_vip_repurchase_plan_jc> t_vip_repurchase_plan_jc { get; set; }
        /// <summary>
        /// 复购方案
        /// </summary>
        public virtual DbSet<t_vip_repurchase_plan_master> t_vip_repurchase_plan_master { get; set; }

        /// <summary>
        /// 营销组方案
        /// </summary>
        public virtual DbSet<t_vip_marketing_group_master> t_vip_marketing_group_master { get; set; }
        /// <summary>
        /// 营销组方案供应商
        /// </summary>
        public virtual DbSet<t_vip_marketing_group_detail> t_vip_marketing_group_detail { get; set; }
        /// <summary>
        /// 营销组方案商品
        /// </summary>
        public virtual DbSet<t_vip_marketing_group_items> t_vip_marketing_group_items { get; set; }
        /// <summary>
        /// 营销组方案VIP
        /// </summary>
        public virtual DbSet<t_vip_marketing_group_vip> t_vip_marketing_group_vip { get; set; }

        /// <summary>
        /// 物料类型
        /// </summary>
        public virtual DbSet<t_ms_comm_used> t_ms_comm_used { get; set; }
        /// <summary>
        /// 渠道映射
        /// </summary>
        public virtual DbSet<t_bd_scale_info> t_bd_scale_info { get; set; }

        /// <summary>
        /// 导购员目标设置
        /// </summary>
        public virtual DbSet<t_vip_saleman_target> t_vip_saleman_target { get; set; }

        /// <summary>
        /// 微信抽奖表
        /// </summary>
        public virtual DbSet<t_wx_lottery_draw_info> t_wx_lottery_draw_info { get; set; }

        /// <summary>
        /// Set for t_wx_relevance_info, placed between the two 微信抽奖 sets but exposed as its own
        /// entity type.
        /// </summary>
        public virtual DbSet<t_wx_relevance_info> t_wx_relevance_info { get; set; }

        /// <summary>
        /// 微信抽奖信息临时表
        /// </summary>
        public virtual DbSet<t_wx_lottery_draw_info_temp> t_wx_lottery_draw_info_temp { get; set; }

        /// <summary>
        /// 微信支付奖
        /// </summary>
        public virtual DbSet<wxsf_pay_reward> wxsf_pay_reward { get; set; }
        /// <summary>
        /// 满满赚设置子表
        /// </summary>
        public virtual DbSet<t_rm_vipmmzs_detail> t_rm_vipmmzs_detail { get; set; }
        /// <summary>
        /// 满满赚设置主表
        /// </summary>
        public virtual DbSet<t_rm_vipmmzs_master> t_rm_vipmmzs_master { get; set; }
        /// <summary>
        /// 满赠方案
        /// </summary>
        public virtual DbSet<t_rm_vipcumalativefullgift_master> t_rm_vipcumalativefullgift_master { get; set; }
        /// <summary>
        /// 积分服务档案
        /// </summary>
        public virtual DbSet<t_rm_vip_plus> t_rm_vip_plus { get; set; }
        /// <summary>
        /// 积分服务档案赠券设置
        /// </summary>
        public virtual DbSet<t_rm_vip_plus_gift_set> t_rm_vip_plus_gift_set { get; set; }
        /// <summary>
        /// 积分服务流水
        /// </summary>
        public virtual DbSet<t_rm_vip_plusflow> t_rm_vip_plusflow { get; set; }
        /// <summary>
        /// 积分服务兑换主表
        /// </summary>
        public virtual DbSet<t_rm_vip_plusmaster> t_rm_vip_plusmaster { get; set; }
        /// <summary>
        /// 积分服务兑换明细
        /// </summary>
        public virtual DbSet<t_rm_vip_plusdetail> t_rm_vip_plusdetail { get; set; }
        /// <summary>
        /// The packageplan master and detail sets have no summaries; the relation between them is
        /// not declared in this class.
        /// </summary>
        public virtual DbSet<t_rm_vip_packageplan_master> t_rm_vip_packageplan_master { get; set; }
        public virtual DbSet<t_rm_vip_packageplan_detail> t_rm_vip_packageplan_detail { get; set; }
        /// <summary>
        /// 导航菜单
        /// </summary>
        public virtual DbSet<t_sys_menu_personal> t_sys_menu_personal { get; set; }
        /// <summary>
        /// 微信优惠券卷表
        /// </summary>
        public virtual DbSet<t_wx_lottery_his> t_wx_lottery_his { get; set; }
        /// <summary>
        /// 经销商消息
        /// </summary>
        public virtual DbSet<mess_t_sys_system> mess_t_sys_system { get; set; }

        /// <summary>
        /// 实据换礼方案
        /// </summary>
        public virtual DbSet<t_vip_sj_plan_master> t_vip_sj_plan_master { get; set; }
        /// <summary>
        /// 实据换礼方案券种
        /// </summary>
        public virtual DbSet<t_vip_sj_plan_cert> t_vip_sj_plan_cert { get; set; }
        /// <summary>
        /// 实据换礼方案储值
        /// </summary>
        public virtual DbSet<t_vip_sj_plan_stored> t_vip_sj_plan_stored { get; set; }

        /// <summary>
        /// TV展播组
        /// </summary>
        public virtual DbSet<t_bd_tv_show_group> t_bd_tv_show_group { get; set; }
        /// <summary>
        /// TV展播项目
        /// </summary>
        public virtual DbSet<t_bd_tv_show_item> t_bd_tv_show_item { get; set; }

        /// <summary>
        /// 返开方案结果
        /// </summary>
        public virtual DbSet<t_vip_fa_plan_result> t_vip_fa_plan_result { get; set; }

        /// <summary>
        /// 实物购物金方案
        /// </summary>
        public virtual DbSet<t_vip_save_plan_master> t_vip_save_plan_master { get; set; }

        /// <summary>
        /// 实物购物金方案商品设置
        /// </summary>
        public virtual DbSet<t_vip_save_plan_detail> t_vip_save_plan_detail { get; set; }

        /// <summary>
        /// 消费金设置
        /// </summary>
        public virtual DbSet<t_vip_consume_plan_master> t_vip_consume_plan_master { get; set; }
        /// <summary>
        /// 消费金设置详情
        /// </summary>
        public virtual DbSet<t_vip_consume_plan_detail> t_vip_consume_plan_detail { get; set; }
        /// <summary>
        /// 消费金扣率设置
        /// </summary>
        public virtual DbSet<t_vip_consume_plan_except> t_vip_consume_plan_except { get; set; }
        /// <summary>
        /// 适用门店赠送
        /// </summary>
        public virtual DbSet<t_vip_consume_plan_send> t_vip_consume_plan_send { get; set; }

        /// <summary>
        /// The sets from here to t_ts_plan_template have no summaries; they are plain virtual DbSet
        /// properties, so each can be overridden on its own in a test context.
        /// </summary>
        public virtual DbSet<t_da_branch_target> t_da_branch_target { get; set; }
        public virtual DbSet<t_da_class_target> t_da_class_target { get; set; }
        public virtual DbSet<t_da_brand_target> t_da_brand_target { get; set; }
        public virtual DbSet<t_da_target_factor> t_da_target_factor { get; set; }
        /// <summary>
        /// t_rm_vip_saveset_spec and t_rm_vip_specsav are separate entity types despite their
        /// similar names.
        /// </summary>
        public virtual DbSet<t_rm_vip_saveset_spec> t_rm_vip_saveset_spec { get; set; }
        public virtual DbSet<t_rm_vip_specsav> t_rm_vip_specsav { get; set; }
        public virtual DbSet<t_rm_vip_plusinfo> t_rm_vip_plusinfo { get; set; }
        public virtual DbSet<t_rm_giftgoodsvip> t_rm_giftgoodsvip { get; set; }
        /// <summary>
        /// Set for t_rm_vipupgrade_record; loading through it attaches the rows to this context's
        /// change tracker, so later edits are written back by SaveChanges.
        /// </summary>
        public virtual DbSet<t_rm_vipupgrade_record> t_rm_vipupgrade_record { get; set; }
        /// <summary>
        /// The three t_ts_* sets start here: t_ts_setup, t_ts_plan_info and t_ts_plan_template.
        /// </summary>
        public virtual DbSet<t_ts_setup> t_ts_setup { get; set; }
        public virtual DbSet<t_ts_plan_info> t_ts_plan_info { get; set; }
        public virtual DbSet<t_ts_plan_template> t_ts_plan_template { get; set; }

        /// <summary>
        /// Set for t_rm_giftgoods; t_rm_giftgoodsvip, declared above, is a different entity type.
        /// </summary>
        public virtual DbSet<t_rm_giftgoods> t_rm_giftgoods { get; set; }
        
        /// <summary>
        /// The t_fm_rebate_* sets here and the t_rm_rebate_* sets below use different prefixes, so
        /// each is its own entity type with its own DbSet.
        /// </summary>
        public virtual DbSet<t_fm_rebate_detail> t_fm_rebate_detail { get; set; }

        /// <summary>
        /// Master set paired by name with t_fm_rebate_detail above; this class declares no link
        /// between them.
        /// </summary>
        public virtual DbSet<t_fm_rebate_master> t_fm_rebate_master { get; set; }

        /// <summary>
        /// The t_rm_rebate_* group begins here: master, branch and detail follow in that order.
        /// </summary>
        public virtual DbSet<t_rm_rebate_master> t_rm_rebate_master { get; set; }

        /// <summary>
        /// Set for t_rm_rebate_branch, with no summary.
        /// </summary>
        public virtual DbSet<t_rm_rebate_branch> t_rm_rebate_branch { get; set; }

        /// <summary>
        /// Last set before the function and procedure members; it has no summary.
        /// </summary>
        public virtual DbSet<t_rm_rebate_detail> t_rm_rebate_detail { get; set; }

        /// <summary>
        /// Adds the CodeFirstStoreFunctions convention, which maps this class's [DbFunction] stubs
        /// to functions in the dbo schema. It changes the model only when called while the model is
        /// being built, for example from an OnModelCreating override with that method's
        /// DbModelBuilder. EF6 caches the built model, so a call made afterwards has no effect, and
        /// the store functions stay unmapped.
        /// </summary>
        protected void RegisterAsFunction(System.Data.Entity.DbModelBuilder modelBuilder)
        {
            // Passing EvmetorRepository as the type argument makes the convention scan this class
            // for [DbFunction] methods. Functions declared on another type would not be registered
            // by this call.
            modelBuilder.Conventions.Add(new FunctionsConvention<EvmetorRepository>("dbo"));
        }


        /// <summary>
        /// Stub for the store function fn_get_item_tax. Its namespace, CodeFirstDatabaseSchema, has
        /// to match the one the registered convention places functions in, or the call cannot be
        /// translated. Call it only inside a LINQ-to-Entities query over this context, for example
        /// select db.fn_get_item_tax(i.item_no, b, d, t, null, null), and the two null tax
        /// arguments reach SQL as NULL. The return type is non-nullable decimal, so if the function
        /// returns NULL for a row, materializing the result fails unless the query casts it to
        /// decimal?.
        /// </summary>
        [DbFunction("CodeFirstDatabaseSchema", "fn_get_item_tax")]
        public virtual decimal fn_get_item_tax(string item_no, string branch_no, string date, string tax_type, Nullable<decimal> purchase_tax, Nullable<decimal> sale_tax)
        {
            // Runs only when the method is called as ordinary C# outside a query. Inside a
            // translated query the call becomes SQL calling dbo.fn_get_item_tax, and this body
            // never executes.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Query-only stub like fn_get_item_tax, but with just an item number and a branch number.
        /// It has the same non-nullable decimal return, so a NULL price for a row fails when the
        /// value is read unless the query casts it to decimal?.
        /// </summary>
        [DbFunction("CodeFirstDatabaseSchema", "fn_get_sale_price")]
        public virtual decimal fn_get_sale_price(string item_no, string branch_no)
        {
            // Reached only if the stub is called directly; inside a LINQ-to-Entities query, EF6
            // replaces the call with the SQL function.
            throw new NotSupportedException();
        }
       /// <summary>
       /// 一键设置同步补差价
       /// </summary>
        public virtual int pr_prom_oneclicksync()
        {
            // Runs the procedure in one round trip with no parameters. EF6 wraps ExecuteSqlCommand
            // in a transaction when none is already open. The int returned is the affected-row
            // count that SQL Server reports, and it is -1 if the procedure turns NOCOUNT on.
            return this.Database.ExecuteSqlCommand("exec pr_prom_oneclicksync");
        }

        /// <summary>
        /// Runs pr_vip_save_rebate_cert_set with fourteen arguments, each bound to its own
        /// SqlParameter, and returns ExecuteSqlCommand's affected-row count. String and nullable
        /// arguments become DBNull.Value when absent, so the procedure receives SQL NULL. The plain
        /// int arguments are always sent as their value, so 0 arrives as 0, never as NULL.
        /// </summary>
        public virtual int pr_vip_save_rebate_cert_set(string voucher_no, string card_id, int send_cnt, Nullable<decimal> send_amt, string oper_id, string login_branch_no, string send_cert_code, int send_cert_qty, int send_cert_cnt, string send_certbag_id, int send_certbag_perqty, int send_certbag_cnt, Nullable<int> send_cnt_spec, Nullable<decimal> send_amt_spec)
        {
            // ADO.NET treats a SqlParameter whose Value is C# null as not supplied, and SQL Server
            // then rejects the call unless the procedure gives that parameter a default.
            // DBNull.Value sends an explicit NULL instead, so voucher_no = null arrives as
            // @voucher_no = NULL.
            var voucher_noParameter = voucher_no != null ?
                new SqlParameter("@voucher_no", voucher_no) :
                new SqlParameter("@voucher_no", DBNull.Value);

            // Same null-to-DBNull rule as voucher_no. An empty string is not null, so it is sent
            // as an empty string rather than NULL.
            var card_idParameter = card_id != null ?
                new SqlParameter("@card_id", card_id) :
                new SqlParameter("@card_id", DBNull.Value);

            // send_cnt is an int variable, so this picks the (string, object) constructor and
            // sends the value. A literal 0 written in its place would bind to the (string,
            // SqlDbType) overload instead and set a type, not a value.
            var send_cntParameter = new SqlParameter("@send_cnt", send_cnt);

            // HasValue decides the branch. When it is true, the boxed Nullable<decimal> arrives as
            // a boxed decimal, so the parameter is typed as a decimal from the value itself, for
            // example 15.50m.
            var send_amtParameter = send_amt.HasValue ?
                new SqlParameter("@send_amt", send_amt) :
                new SqlParameter("@send_amt", DBNull.Value);

            // oper_id follows the same null check, so a missing operator id reaches the procedure
            // as NULL rather than as a missing parameter.
            var oper_idParameter = oper_id != null ?
                new SqlParameter("@oper_id", oper_id) :
                new SqlParameter("@oper_id", DBNull.Value);

            // login_branch_no follows the same rule: null becomes DBNull.Value, and any other
            // string, empty ones included, is sent as it is.
            var login_branch_noParameter = login_branch_no != null ?
                new SqlParameter("@login_branch_no", login_branch_no) :
                new SqlParameter("@login_branch_no", DBNull.Value);

            // send_cert_code is null-checked like the other string arguments before binding.
            var send_cert_codeParameter = send_cert_code != null ?
                new SqlParameter("@send_cert_code", send_cert_code) :
                new SqlParameter("@send_cert_code", DBNull.Value);

            // Plain int, with no null path: whatever the caller passes, negatives included, goes
            // to the procedure unchanged.
            var send_cert_qtyParameter = new SqlParameter("@send_cert_qty", send_cert_qty);

            // Also a plain int and bound directly; this method does no range check on it.
            var send_cert_cntParameter = new SqlParameter("@send_cert_cnt", send_cert_cnt);

            // send_certbag_id gets the same null-to-DBNull treatment as the other strings.
            var send_certbag_idParameter = send_certbag_id != null ?
                new SqlParameter("@send_certbag_id", send_certbag_id) :
                new SqlParameter("@send_certbag_id", DBNull.Value);

            // Plain int bound directly; because it is a variable, the object-value constructor is
            // used, as with send_cnt.
            var send_certbag_perqtyParameter = new SqlParameter("@send_certbag_perqty", send_certbag_perqty);

            // send_certbag_cnt is bound directly with no conversion or check.
            var send_certbag_cntParameter = new SqlParameter("@send_certbag_cnt", send_certbag_cnt);

            // Nullable int: it sends its value when present and DBNull.Value otherwise, so a
            // missing value reaches the procedure as NULL while 0 reaches it as 0.
            var send_cnt_specParameter = send_cnt_spec.HasValue ?
                new SqlParameter("@send_cnt_spec", send_cnt_spec) :
                new SqlParameter("@send_cnt_spec", DBNull.Value);

            // Same nullable handling as send_amt; a null send_amt_spec is sent as NULL even when
            // send_amt has a value.
            var send_amt_specParameter = send_amt_spec.HasValue ?
                new SqlParameter("@send_amt_spec", send_amt_spec) :
                new SqlParameter("@send_amt_spec", DBNull.Value);

            // Each argument is written as @name = @name: the left side names the procedure's own
            // parameter, and the right side is the SqlParameter of the same name. Binding is
            // therefore by name, and the order of the parameter list does not have to match the
            // procedure's declaration order. The parameters are created fresh on every call
            // because one SqlParameter cannot belong to two commands' parameter collections.
            return this.Database.ExecuteSqlCommand("exec pr_vip_save_rebate_cert_set @voucher_no = @voucher_no, @card_id = @card_id, @send_cnt = @send_cnt, @send_amt = @send_amt, @oper_id = @oper_id, @login_branch_no = @login_branch_no, @send_cert_code = @send_cert_code, @send_cert_qty = @send_cert_qty, @send_cert_cnt = @send_cert_cnt, @send_certbag_id = @send_certbag_id, @send_certbag_perqty = @send_certbag_perqty, @send_certbag_cnt = @send_certbag_cnt, @send_cnt_spec = @send_cnt_spec, @send_amt_spec = @send_amt_spec", voucher_noParameter, card_idParameter, send_cntParameter, send_amtParameter, oper_idParameter, login_branch_noParameter, send_cert_codeParameter, send_cert_qtyParameter, send_cert_cntParameter, send_certbag_idParameter, send_certbag_perqtyParameter, send_certbag_cntParameter, send_cnt_specParameter, send_amt_specParameter);
        }

        #region 归集归

        /// <summary>
        /// 商品归集归档历史
        /// </summary>
        public virtual DbSet<t_product_upgrade_history> t_product_upgrade_history { get; set; }

        #endregion

        #region 巡检
        /// <summary>
        /// 巡检服务
        /// </summary>
        public virtual DbSet<t_bd_service_info> t_bd_service_info { get; set; }
        /// <summary>
        /// 巡检服务机构
        /// </summary>
        public virtual DbSet<t_bd_service_branch> t_bd_service_branch { get; set; }
        /// <summary>
        /// 巡检服务组关系
        /// </summary>
        public virtual DbSet<t_bd_service_group> t_bd_service_group { get; set; }
        /// <summary>
        /// 巡检服务项目关系
        /// </summary>
        public virtual DbSet<t_bd_service_item> t_bd_service_item { get; set; }
        /// <summary>
        /// 服务预约模式
        /// </summary>
        public virtual DbSet<t_bd_appointment_set> t_bd_appointment_set { get; set; }
        /// <summary>
        /// 指定时间预约
        /// </summary>
        public virtual DbSet<t_bd_appointment_time> t_bd_appointment_time { get; set; }
        /// <summary>
        /// 指定周预约
        /// </summary>
        public virtual DbSet<t_bd_appointment_week> t_bd_appointment_week { get; set; }
        /// <summary>
        /// 预约服务
        /// </summary>
        public virtual DbSet<t_bd_appointment_service> t_bd_appointment_service { get; set; }
        /// <summary>
        /// 技师服务类目
        /// </summary>
        public virtual DbSet<t_bd_technician_service> t_bd_technician_service { get; set; }
        /// <summary>
        /// 排班时间设置
        /// </summary>
        public virtual DbSet<t_bd_class_time> t_bd_class_time { get; set; }
        /// <summary>
        /// 基本班次
        /// </summary>
        public virtual DbSet<t_bd_base_classes> t_bd_base_classes { get; set; }

        /// <summary>
        /// 技师排班设置计划
        /// </summary>
        public virtual DbSet<t_bd_technician_classes> t_bd_technician_classes { get; set; } 
        /// <summary>
        /// 技师排班详情
        /// </summary>
        public virtual DbSet<t_bd_technician_cla> t_bd_technician_cla { get; set; }
        /// <summary>
        /// 等级评价
        /// </summary>
        public virtual DbSet<t_rm_technician_evaluate> t_rm_technician_evaluate { get; set; }
        /// <summary>
        /// 常用标签
        /// </summary>
        public virtual DbSet<t_rm_technician_eltag> t_rm_technician_eltag { get; set; }
        /// <summary>
        /// Set for t_rm_technician_elpic, with no summary, grouped in the 巡检 region beside the
        /// other t_rm_technician_* sets.
        /// </summary>
        public virtual DbSet<t_rm_technician_elpic> t_rm_technician_elpic { get; set; }
        /// <summary>
        /// 技师评价标签
        /// </summary>
        public virtual DbSet<t_bd_technician_tag> t_bd_technician_tag { get; set; }
        #endregion

        #region 返利方案

        /// <summary>
        /// The six sets in this region have no summaries. Each one is filled in by EF6 when the
        /// context is constructed, so callers only query or add through them.
        /// </summary>
        public virtual DbSet<t_vip_rebate_plan_master> t_vip_rebate_plan_master { get; set; }
        /// <summary>
        /// Set for t_vip_rebate_plan_branch; this class declares no relation to
        /// t_vip_rebate_plan_master, which is declared just above.
        /// </summary>
        public virtual DbSet<t_vip_rebate_plan_branch> t_vip_rebate_plan_branch { get; set; }
        /// <summary>
        /// Set for t_vip_rebate_plan_range.
        /// </summary>
        public virtual DbSet<t_vip_rebate_plan_range> t_vip_rebate_plan_range { get; set; }
        /// <summary>
        /// Set for t_vip_rebate_plan_exclude, a separate entity type from t_vip_rebate_plan_range
        /// above.
        /// </summary>
        public virtual DbSet<t_vip_rebate_plan_exclude> t_vip_rebate_plan_exclude { get; set; }
        /// <summary>
        /// Set for t_vip_rebate_sale_compute; rows read through it are tracked like those from any
        /// other set unless the query uses AsNoTracking.
        /// </summary>
        public virtual DbSet<t_vip_rebate_sale_compute> t_vip_rebate_sale_compute { get; set; }
        /// <summary>
        /// Set for t_vip_rebate_system_set, the last member of this region.
        /// </summary>
        public virtual DbSet<t_vip_rebate_system_set> t_vip_rebate_system_set { get; set; }

        #endregion
        /// <summary>
        /// 服务费设置
        /// </summary>
        public virtual DbSet<t_bd_servicefee_set> t_bd_servicefee_set { get; set; }

        /// <summary>
        /// 回访计划
        /// </summary>
        public virtual DbSet<t_rm_vip_visit> t_rm_vip_visit { get; set; }
        #region 系统参数

        /// <summary>
        /// The only member of the 系统参数 region; it is an ordinary virtual set, so its queries reach
        /// the database only when enumerated.
        /// </summary>
        public virtual DbSet<t_sys_parameters> t_sys_parameters { get; set; }

        #endregion 系统参数
        /// <summary>
        /// 个性权限类日志表
        /// </summary>
        public virtual DbSet<t_cust_func_list> t_cust_func_list { get; set; }
        /// <summary>
        /// 功能数据权限操作记录
        /// </summary>
        public virtual DbSet<t_sys_funcoper_record> t_sys_funcoper_record { get; set; }
        /// <summary>
        /// 职位数据权限功能操作记录
        /// </summary>
        public virtual DbSet<t_sys_posfuncoper_record> t_sys_posfuncoper_record { get; set; }

        /// <summary>
        /// 提成方案主表
        /// </summary>
        public virtual DbSet<t_deduct_plan_master> t_deduct_plan_master { get; set; }

        /// <summary>
        /// 提成方案明细表
        /// </summary>
        public virtual DbSet<t_deduct_plan_detail> t_deduct_plan_detail { get; set; }
        /// <summary>
        /// 提成方案机构表
        /// </summary>
        public virtual DbSet<t_deduct_plan_branch> t_deduct_plan_branch { get; set; }
        /// <summary>
        /// 提成方案营业员表
        /// </summary>
        public virtual DbSet<t_deduct_plan_saleman> t_deduct_plan_saleman { get; set; }

        #region 机构分组
        /// <summary>
        /// 机构分组
        /// </summary>
        public virtual DbSet<t_bd_branchgroup_info> t_bd_branchgroup_info { get; set; }
        /// <summary>
        /// 机构分组-机构明细表
        /// </summary>
        public virtual DbSet<t_bd_branch_group_info> t_bd_branch_group_info { get; set; }

        #endregion
        /// <summary>
        /// 收银POS升级明细
        /// </summary>
        public virtual DbSet<t_rm_posupdate_set> t_rm_posupdate_set { get; set; }

        /// <summary>
        /// 系统操作日志
        /// </summary>
        public virtual DbSet<t_sys_operator_log> t_sys_operator_log { get; set; }
    }

}
