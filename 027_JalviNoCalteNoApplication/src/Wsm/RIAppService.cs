using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Application.Wsm
{
    /// <summary>
    /// RI 单据主表 (t_wm_sheet_master)
    /// </summary>
    public partial class RIMasterDTO : WmSheetMasterDTO
    {
    }

    /// <summary>
    /// RI 单据明细 (t_wm_sheet_detail)
    /// </summary>
    public partial class RIDetailDTO : WmSheetDetailDTO
    {
    }

    /// <summary>
    /// RI 单据列表行
    /// </summary>
    public partial class RIOrderDTO : BaseSheetOrderDTO
    {
    }

    /// <summary>
    /// RI 商品选择行
    /// </summary>
    public partial class RIItemDTO : WmSheetItemDTO
    {
    }

    /// <summary>
    /// RI 单据服务
    /// </summary>
    public partial class RIAppService : WmSheetAppService<RIMasterDTO, RIDetailDTO, RIOrderDTO, RIItemDTO>
    {
    }
}
