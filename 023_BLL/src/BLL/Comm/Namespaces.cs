// Namespaces that files of this part name in using directives but that hold nothing this part uses
// (their classes were not part of it). Declared empty so those using lines stay as they are.
namespace BLL.CardDB { }
namespace BLL.Comm { }
namespace DAL.DAL { }
namespace DBUtility { }
namespace JalviNo.Framework.DBHelper { }
namespace JalviNo.eShop.CloudVipService { }
namespace JalviNo.eShop.CloudVIpService.CloudVIpService.BLL { }
namespace JalviNo.eShop.CloudVIpService.DAL { }
namespace JalviNo.eShop.CloudVIpService.Utility { }
namespace JalviNo.eShop.CloudVIpService.WinOpenApi { }
namespace MiniBLL { }
namespace Model.Enums { }
namespace WxMessageSend.BLL.BPCardBLL { }
namespace WxMessageSend.BLL.Service { }
namespace WxMessageSend.Common { }
namespace WxMessageSend.DAL { }
namespace WxMessageSend.DALFactory { }
namespace WxMessageSend.IDAL { }

namespace WxMessageSend.BLL.Comm
{
    /// <summary>
    /// The error log under the name ProductEshopfs5 writes it with (001's ErrorLog).
    /// </summary>
    public class ErrorLog : EVMETOR.AutoMess.Comm.ErrorLog { }
}
