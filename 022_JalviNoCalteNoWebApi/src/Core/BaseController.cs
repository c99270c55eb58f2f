using System.Collections.Generic;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.PublicComponent;

namespace JalviNo.CalteNo.WebApi
{
    /// <summary>
    /// Web API 控制器基类: holds the app service the controller was built with and reads the
    /// logged-in operator and store from the session (GlobalContext.Gvar).
    /// </summary>
    public class BaseController : ApiController
    {
        private readonly BaseAppService _baseAS;

        public BaseController()
        {
        }

        public BaseController(BaseAppService appService)
        {
            _baseAS = appService;
        }

        /// <summary>
        /// The service handed to the constructor; subclasses cast it back to its own type.
        /// </summary>
        protected BaseAppService BaseAS
        {
            get { return _baseAS; }
        }

        protected GlobalVar Gvar
        {
            get { return GlobalContext.Gvar; }
        }

        protected string CurrentOperId { get { return Gvar.OperId; } }

        protected string CurrentOperName { get { return Gvar.OperName; } }

        protected string CurrentBranchNo { get { return Gvar.LoginBranchNo; } }

        protected string CurrentBranchName { get { return Gvar.LoginBranchName; } }

        protected string CurrentBranchTradeType { get { return Gvar.TradeType; } }

        protected bool CurrentBranchSupVisible { get { return Gvar.IsSupVisible; } }

        protected string CurrentAreaNo { get { return Gvar.CBranchAearNo; } }

        protected string CurrentStockNo { get { return Gvar.StockNo; } }

        protected bool IsAreaLogin { get { return Gvar.IsAreaOper; } }

        /// <summary>
        /// 操作员可管理的门店编号
        /// </summary>
        protected List<string> GrantBranches(string operId, string branchNo, bool isArea, string areaNo, string chainStoreType)
        {
            IOperGrantService grantService = new OperGrantService();
            return grantService.GetGrantBranch1(operId, branchNo, isArea, areaNo, chainStoreType).GrantBranchNoList();
        }

        /// <summary>
        /// 页面系统设置: subclasses add the settings their page reads.
        /// </summary>
        protected virtual void BuildSystemSetting(JObject setting)
        {
        }
    }
}
