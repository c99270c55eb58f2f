using JalviNo.CalteNo.Application.Core;

namespace JalviNo.CalteNo.Application.Wsm
{
    /// <summary>
    /// SS 单据主表 (t_wm_sheet_master)
    /// </summary>
    public partial class SSMasterDTO : WmSheetMasterDTO
    {
    }

    /// <summary>
    /// SS 单据明细 (t_wm_sheet_detail)
    /// </summary>
    public partial class SSDetailDTO : WmSheetDetailDTO
    {
    }

    /// <summary>
    /// SS 单据列表行
    /// </summary>
    public partial class SSOrderDTO : BaseSheetOrderDTO
    {
    }

    /// <summary>
    /// SS 商品选择行
    /// </summary>
    public partial class SSItemDTO : WmSheetItemDTO
    {
    }

    /// <summary>
    /// SS 单据服务
    /// </summary>
    public partial class SSAppService : WmSheetAppService<SSMasterDTO, SSDetailDTO, SSOrderDTO, SSItemDTO>
    {
    }
}
