using System.Collections.Generic;
using System.Web.Http;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.WebApi.Adm
{
    /// <summary>
    /// 系统管理: 清除缓存 — drops the cached entries whose keys start with each prefix (the operator editor calls it after
    /// a grant change: GetPriceRights_, GetDataRights_).
    /// </summary>
    public class AdmController : BaseController
    {
        [HttpPost]
        public void ClearCache(List<string> lstPrefix)
        {
            new SysSettingService().ClearCache(lstPrefix);
        }
    }
}
