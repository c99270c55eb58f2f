// Namespaces that the issue-16 pages (ProCode_Adm_*, ProCode_Bas_*) import and that no library here defines.
// Nothing is taken from them; they are declared empty so that the pages' using lines resolve.
namespace JalviNo.CalteNo.Application.API { }
namespace JalviNo.CalteNo.Application.Core.Dto.Stock { }
namespace EVMETOR.ISHOP4.MODEL.Trade { }
namespace EVMETOR.ISHOP4.MODEL.Custom { }
namespace EVMETOR.ISHOP4.BLL.PromViewSetting { }
namespace EVMETOR.ISHOP4.BLL.Helper { }
namespace AjaxProEVMETOR { }
namespace EvmetorWxpayCore { }
namespace EvmetorISHOP4 { }
namespace Com.Google.Zxing.Qrcode { }
namespace JalviNo.CalteNo.Domain.Members { }
namespace JalviNo.CalteNo.Domain.Vip.Entites { }
namespace PublicCode { }
namespace JalviNo.eShop.PosModel.Models.PosInvManageModels.BindingModels { }
