/*
 * Defines the transfer objects of the HB sheet: master fields of t_fm_charge_master on top of
 * BaseSheetMasterDTO, detail fields of t_fm_charge_detail on top of BaseSheetDetailDTO, and the
 * list row. HBAppService ties these types to the two entities through the generic arguments of
 * BaseSheetAppService, in the order master DTO, detail DTO, list DTO, master entity, detail
 * entity.
 */
using System;
using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Application.Fim
{
    /// <summary>
    /// HB 单据主表 (t_fm_charge_master)
    /// </summary>
    public partial class HBMasterDTO : BaseSheetMasterDTO
    {
        public string supcust_no { get; set; }
        public string acc_type { get; set; }
        public string voucher_no { get; set; }
        /// <summary>
        /// Nullable, so a sheet without inout_flag keeps null instead of 0.
        /// </summary>
        public int? inout_flag { get; set; }
        public string audit_status { get; set; }
        public DateTime? pay_date { get; set; }
        public string is_internal { get; set; }
        public string com_flag { get; set; }
        public DateTime? create_date { get; set; }
        public string create_branch { get; set; }
        public string create_operid { get; set; }
        public string is_fl { get; set; }
    }

    /// <summary>
    /// HB 单据明细 (t_fm_charge_detail)
    /// </summary>
    public partial class HBDetailDTO : BaseSheetDetailDTO
    {
        public string charge_no { get; set; }
        public string remark { get; set; }
    }

    /// <summary>
    /// HB 单据列表行
    /// </summary>
    public partial class HBOrderDTO : BaseSheetOrderDTO
    {

    }

    /// <summary>
    /// HB 单据服务
    /// </summary>
    public partial class HBAppService : BaseSheetAppService<HBMasterDTO, HBDetailDTO, HBOrderDTO, t_fm_charge_master, t_fm_charge_detail>
    {

    }
}
