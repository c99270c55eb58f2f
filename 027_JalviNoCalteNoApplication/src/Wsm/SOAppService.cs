using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Application.Wsm
{
    /// <summary>
    /// SO 单据主表 (t_wm_sheet_master)
    /// </summary>
    public partial class SOMasterDTO : WmSheetMasterDTO
    {
    }

    /// <summary>
    /// SO 单据明细 (t_wm_sheet_detail)
    /// </summary>
    public partial class SODetailDTO : WmSheetDetailDTO
    {
    }

    /// <summary>
    /// SO 单据列表行
    /// </summary>
    public partial class SOOrderDTO : BaseSheetOrderDTO
    {
    }

    /// <summary>
    /// SO 商品选择行
    /// </summary>
    public partial class SOItemDTO : WmSheetItemDTO
    {
    }

    /// <summary>
    /// SO 单据服务
    /// </summary>
    public partial class SOAppService : WmSheetAppService<SOMasterDTO, SODetailDTO, SOOrderDTO, SOItemDTO>
    {
    }
}
