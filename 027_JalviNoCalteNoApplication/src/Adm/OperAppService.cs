using System.Collections.Generic;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace JalviNo.CalteNo.Application.Adm
{
    /// <summary>
    /// 操作员应用服务: the operator's rights on menus.
    /// </summary>
    public class OperAppService : BaseAppService
    {
        private readonly IOperGrantService _grantSrv = new OperGrantService();

        /// <summary>
        /// The operator's rights on the given menus.
        /// </summary>
        public List<OperationRights> GetMenuByMenuIds(List<string> menuIds, string operId, string tradeType)
        {
            return _grantSrv.GetOperationRights(menuIds, operId, tradeType);
        }
    }
}
