/*
 * Holds the header and line DTOs that wholesale sheets share, and a generic service base that ties
 * them to the t_wm_sheet_master and t_wm_sheet_detail entities. A concrete sheet service chooses
 * its own master, detail, order and item DTOs. The constraints make each of these derive from the
 * shared DTO (or from BaseSheetOrderDTO) and have a parameterless constructor, so the base can
 * create them. WmSheetAppService adds no members, so all of its behaviour is
 * BaseBusinessAppService's.
 */
using System;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Wsm
{
    /// <summary>
    /// 批发单据主表 (t_wm_sheet_master): the fields RI, SO and SS masters share
    /// </summary>
    public class WmSheetMasterDTO : BaseSheetMasterDTO
    {
        /// <summary>
        /// Only fields beyond those of BaseSheetMasterDTO appear here; every value-typed field is
        /// nullable, so an unset column stays null rather than zero.
        /// </summary>
        public string db_no { get; set; }
        public string voucher_no { get; set; }
        public string supcust_no { get; set; }
        public string pay_way { get; set; }
        public decimal? discount { get; set; }
        public string coin_no { get; set; }
        public decimal? paid_amt { get; set; }
        public decimal? paid_order { get; set; }
        public string order_man { get; set; }
        public DateTime? valid_date { get; set; }
        public DateTime? pay_date { get; set; }
        public string trans_flag { get; set; }
        public string acct_flag { get; set; }
        public string com_flag { get; set; }
        public string modified_id { get; set; }
        public DateTime? modified_date { get; set; }
        public string other { get; set; }
        public string Company_no { get; set; }
        public string send_no { get; set; }
        public string car_id { get; set; }
        public string send_man { get; set; }
        public string other1 { get; set; }
        public string audit_status { get; set; }
        public decimal? dis_amt { get; set; }
    }

    /// <summary>
    /// 批发单据明细 (t_wm_sheet_detail): the fields RI, SO and SS lines share
    /// </summary>
    public class WmSheetDetailDTO : BaseSheetDetailDTO
    {
        /// <summary>
        /// Prices and quantities are nullable decimals, while package_ratio below is a nullable
        /// int, so a fractional ratio cannot be carried on a line.
        /// </summary>
        public decimal? orgi_price { get; set; }
        public decimal? valid_price { get; set; }
        public decimal? order_qty { get; set; }
        public decimal? large_qty { get; set; }
        public decimal? tax { get; set; }
        public decimal? cost_price { get; set; }
        public decimal? send_qty { get; set; }
        public decimal? sale_price { get; set; }
        public string memo { get; set; }
        public decimal? num1 { get; set; }
        public decimal? come_num { get; set; }
        public string memo1 { get; set; }
        public string memo2 { get; set; }
        public string item_barcode { get; set; }
        public DateTime? produce_date { get; set; }
        /// <summary>
        /// The line has its own valid_date, a property separate from the master's property of the
        /// same name.
        /// </summary>
        public DateTime? valid_date { get; set; }
        public int? package_ratio { get; set; }
    }

    /// <summary>
    /// 批发商品选择行
    /// </summary>
    public class WmSheetItemDTO
    {
        /// <summary>
        /// item_no is the only field; TItemDTO must derive from this class, so every item DTO a
        /// sheet service uses carries at least item_no.
        /// </summary>
        public string item_no { get; set; }
    }

    /// <summary>
    /// 批发单据服务基类 (t_wm_sheet_master / t_wm_sheet_detail)
    /// </summary>
    public class WmSheetAppService<TMasterDTO, TDetailDTO, TOrderDTO, TItemDTO>
        : BaseBusinessAppService<TMasterDTO, TDetailDTO, TOrderDTO, TItemDTO, t_wm_sheet_master, t_wm_sheet_detail>
        where TMasterDTO : WmSheetMasterDTO, new()
        where TDetailDTO : WmSheetDetailDTO, new()
        where TOrderDTO : BaseSheetOrderDTO, new()
        where TItemDTO : WmSheetItemDTO, new()
    {
    }
}
