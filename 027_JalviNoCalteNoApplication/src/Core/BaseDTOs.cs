using System;

namespace JalviNo.CalteNo.Application.Core
{
    /// <summary>
    /// 单据主表DTO基类: the columns every sheet master has (BaseSheetMaster) plus its approval.
    /// </summary>
    public class BaseSheetMasterDTO
    {
        public string sheet_no { get; set; }
        public DateTime? oper_date { get; set; }
        public string oper_id { get; set; }
        public string branch_flag { get; set; }
        public string memo { get; set; }
        public string trans_no { get; set; }
        public string approve_flag { get; set; }
        public string confirm_man { get; set; }
        public DateTime? work_date { get; set; }
        public string branch_no { get; set; }
        public decimal? sheet_amt { get; set; }
    }

    /// <summary>
    /// 单据明细DTO基类: the columns every sheet line has (BaseSheetDetail, BaseBusinessDetail).
    /// </summary>
    public class BaseSheetDetailDTO
    {
        public decimal flow_id { get; set; }
        public decimal? row_id { get; set; }
        public string sheet_no { get; set; }
        public string item_no { get; set; }
        public decimal? real_qty { get; set; }
        public decimal? sub_amt { get; set; }
    }

    /// <summary>
    /// 单据列表DTO基类: one row of a sheet list, with store and partner names looked up.
    /// </summary>
    public class BaseSheetOrderDTO
    {
        public string sheet_no { get; set; }
        public bool approved { get; set; }
        public string approve_flag { get; set; }
        public string branch_no { get; set; }
        public string branch_name { get; set; }
        public string supcust_no { get; set; }
        public string sup_name { get; set; }
        public DateTime? oper_date { get; set; }
        public string oper_id { get; set; }
        public decimal? sheet_amt { get; set; }
        public string order_status { get; set; }
        public string memo { get; set; }
    }

    /// <summary>
    /// 图表DTO基类
    /// </summary>
    public class BaseChartDTO
    {
    }
}
