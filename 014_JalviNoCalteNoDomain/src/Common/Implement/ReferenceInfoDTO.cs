using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Common.Implement
{
    //商品参照信息
    public class ReferenceInfoDTO
    {
        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_no { get; set; }

        /// <summary>
        /// 商品条码
        /// </summary>
        public string item_barcode { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string item_name { get; set; }

        /// <summary>
        /// 品牌
        /// </summary>
        public string item_brand { get; set; }

        /// <summary>
        /// 商品备注
        /// </summary>
        public string item_rem { get; set; }

        /// <summary>
        /// 商品当前库存
        /// </summary>
        public string item_stock { get; set; }

        /// <summary>
        /// 采购周期
        /// </summary>
        public short? po_cycle { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        public string item_subno { get; set; }

        /// <summary>
        /// 本店当前库存
        /// </summary>
        public decimal? stock_qty { get; set; }

        /// <summary>
        /// 商品寄售数量
        /// </summary>
        public decimal? deposit_qty { get; set; }

        /// <summary>
        /// 本部门
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 商品主供应商
        /// </summary>
        public string main_supcust { get; set; }

        /// <summary>
        /// 供应商编码
        /// </summary>
        public string sup_no { get; set; }

        /// <summary>
        /// 零售价
        /// </summary>
        public decimal? sale_price { get; set; }

        /// <summary>
        /// 最低零售价
        /// </summary>
        public decimal? sale_min_price { get; set; }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? vip_price { get; set; }

        /// <summary>
        /// 基准价
        /// </summary>
        public decimal? base_price { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal? price { get; set; }


        /// <summary>
        /// 配货价
        /// </summary>
        public decimal? out_branch_price { get; set; }

        /// <summary>
        /// 底价
        /// </summary>
        public decimal? bottom_price { get; set; }

        /// <summary>
        /// 时价
        /// </summary>
        public decimal? top_price { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        public decimal? cost_price { get; set; }

        /// <summary>
        /// 最近进价
        /// </summary>
        public decimal? last_price { get; set; }

        /// <summary>
        /// 方案联销价
        /// </summary>
        public decimal? scheme_price { get; set; }

        /// <summary>
        /// 它店库存
        /// </summary>
        public decimal? other_stock { get; set; }

        /// <summary>
        /// 本店7日销
        /// </summary>
        public decimal? week_sale { get; set; }

        /// <summary>
        /// 昨日销
        /// </summary>
        public decimal? yesterday { get; set; }

        /// <summary>
        /// 七日前销
        /// </summary>
        public decimal? seven_ago { get; set; }

        /// <summary>
        /// 本店30日销
        /// </summary>
        public decimal? month_sale { get; set; }

        /// <summary>
        /// 是否外部门数据
        /// </summary>
        public bool isOtherStore { get; set; }

        /// <summary>
        /// 收银机收银数
        /// </summary>
        public decimal? uncollected { get; set; }

        /// <summary>
        /// 最高进价
        /// </summary>
        public decimal? high_in_price { get; set; }

        /// <summary>
        /// 最低进价
        /// </summary>
        public decimal? low_in_price { get; set; }

        /// <summary>
        /// 商品图片
        /// </summary>
        public string item_picture { get; set; }

        /// <summary>
        /// 是否有商品图片
        /// </summary>
        public bool isItemPicture { get; set; }

        /// <summary>
        /// 客户合同价
        /// </summary>
        public decimal? cust_contract_price { get; set; }

        /// <summary>
        /// 供应商合同价
        /// </summary>
        public decimal? supcust_contract_price { get; set; }

        /// <summary>
        ///各店库存
        /// </summary>
        public List<BranchStock> StoreStock { get; set; }

        /// <summary>
        /// 专柜扣点
        /// </summary>
        public decimal? counter_price { get; set; }

        /// <summary>
        /// 在途未到货量
        /// </summary>
        public decimal? on_the_way_stock { get; set; }

        /// <summary>
        /// 历史单价
        /// </summary>
        public List<HistoryPrice> HistoryPrice { get; set; }
    }

    /// <summary>
    /// One row of the per-branch stock list carried in StoreStock; stock_qty may be null when a
    /// branch has no figure.
    /// </summary>
    public class BranchStock
    {
        /// <summary>
        /// Branch code, comparable with the branch_no of the owning reference record.
        /// </summary>
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public decimal? stock_qty { get; set; }
    }

    /// <summary>
    /// One earlier document price for the item, keyed by its voucher number, as listed in
    /// HistoryPrice; price may be null.
    /// </summary>
    public class HistoryPrice
    {
        /// <summary>
        /// Number of the document the historical price came from.
        /// </summary>
        public string voucher_no { get; set; }
        public decimal? price { get; set; }
    }
}
