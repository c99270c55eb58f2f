using System;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 供应商信息档案
    /// </summary>
    public class t_bd_supcust_info : BaseEntity
    {
        /// <summary>
        /// 供应商编码
        /// </summary>
        public string supcust_no { get; set; }

        /// <summary>
        /// 往来标志 0：供应商 1：客户
        /// </summary>
        public string supcust_flag { get; set; }

        /// <summary>
        /// 供应商名称
        /// </summary>
        public string sup_name { get; set; }

        /// <summary>
        /// 地区编码
        /// </summary>
        public string region_no { get; set; }

        /// <summary>
        /// 供应商类型
        /// </summary>
        public string sup_type { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string sup_man { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string sup_addr { get; set; }

        /// <summary>
        /// 邮政编码
        /// </summary>
        public string zip { get; set; }

        /// <summary>
        /// email
        /// </summary>
        public string sup_email { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string sup_tel { get; set; }

        /// <summary>
        /// 传真
        /// </summary>
        public string sup_fax { get; set; }

        /// <summary>
        /// 会计科目
        /// </summary>
        public string sup_acct_back { get; set; }

        /// <summary>
        /// 银行账号
        /// </summary>
        public string sup_acct_no { get; set; }

        /// <summary>
        /// 税号
        /// </summary>
        public string sup_tax_no { get; set; }

        /// <summary>
        /// 户名
        /// </summary>
        public string sup_acct_name { get; set; }

        /// <summary>
        /// 显示标志
        /// </summary>
        public string display_flag { get; set; }

        /// <summary>
        /// 0现制 1单月 2双月
        /// </summary>
        public string check_out_flag { get; set; }

        /// <summary>
        /// 结账日
        /// </summary>
        public decimal? check_out_date { get; set; }

        /// <summary>
        /// 付款天数
        /// </summary>
        public decimal? check_out_day { get; set; }

        /// <summary>
        /// 信用额度
        /// </summary>
        public decimal? credit_amt { get; set; }

        /// <summary>
        /// 上级供应商号
        /// </summary>
        public string sub_no { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public string pay_flag { get; set; }

        /// <summary>
        /// 订货标志 0正常 1无需补货
        /// </summary>
        public string order_flag { get; set; }

        /// <summary>
        /// 采购日
        /// </summary>
        public int? purchase_day { get; set; }

        /// <summary>
        /// 采购周期
        /// </summary>
        public int? po_cycle { get; set; }

        /// <summary>
        /// 结算帐目方式
        /// </summary>
        public string acc_level { get; set; }

        /// <summary>
        /// 注册方式
        /// </summary>
        public string reg_type { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string oper_id { get; set; }

        /// <summary>
        /// 采购周 
        /// </summary>
        public string purchase_week { get; set; }

        /// <summary>
        /// 销售方式
        /// </summary>
        public string sale_way { get; set; }

        /// <summary>
        /// 购物卡号
        /// </summary>
        public string shopcard { get; set; }

        /// <summary>
        /// 修改日期
        /// </summary>
        public DateTime? modify_date { get; set; }

        /// <summary>
        /// 所属结算点
        /// </summary>
        public string settle_branch { get; set; }

        /// <summary>
        /// 门店号
        /// </summary>
        public string com_flag { get; set; }

        /// <summary>
        /// 手机号码
        /// </summary>
        public string mobile { get; set; }

        /// <summary>
        /// 折扣率
        /// </summary>
        public decimal discount { get; set; }

        /// <summary>
        /// 是否批量结算 0否 1是
        /// </summary>
        public string trans_flag { get; set; }

        /// <summary>
        /// 对应的VIP卡ID
        /// </summary>
        public string vip_card_id { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 所属地区
        /// </summary>
        public string supcust_clsno { get; set; }

        /// <summary>
        /// 主推商品
        /// </summary>
        public string other1 { get; set; }

        /// <summary>
        /// 公司简介
        /// </summary>
        public string other2 { get; set; }

        /// <summary>
        /// 拓展字段
        /// </summary>
        public string other3 { get; set; }

        /// <summary>
        /// 备用金
        /// </summary>
        public decimal? backup_amt { get; set; }

        /// <summary>
        /// 可操作门店
        /// </summary>
        public string branch_grant { get; set; }

        /// <summary>
        /// VIP卡授权方式：1：赠卡2：拓展
        /// </summary>
        public string vip_bind_type { get; set; }
    }
}
