using JalviNo.CalteNo.Application.Common;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.WebApi.Common
{
    /// <summary>
    /// The services the query actions of CommonController call.
    /// </summary>
    public partial class CommonController
    {
        private readonly CommonAppService ComAS = new CommonAppService();

        private readonly SysSettingService _sysSetting = new SysSettingService();
    }
}
