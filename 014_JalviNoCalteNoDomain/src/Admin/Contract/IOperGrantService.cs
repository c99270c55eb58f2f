using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Admin.Command;
using JalviNo.CalteNo.PublicComponent;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// 权限管理服务
    /// </summary>
    public interface IOperGrantService
    {
        /// <summary>
        /// 获取指定菜单的操作权限
        /// </summary>
        /// <param name="menuIds"></param>
        /// <param name="operId"></param>
        /// <param name="tradeType"></param>
        /// <returns></returns>
        List<OperationRights> GetOperationRights(List<string> menuIds, string operId, string tradeType);

        /// <summary>
        /// 获取指定 操作员 小票完成操作权限
        /// </summary>
        /// <param name="operId"></param>
        /// <returns></returns>
        List<OperationRights> GetOperationRights(string operId, string tradeType);

        /// <summary>
        /// 获取个性化菜单中菜单操作权限
        /// </summary>
        /// <param name="operId"></param>
        /// <returns></returns>
        List<OperationRights> GetCustomizeRights(string operId, string tradeType);

        /// <summary>
        /// 获取指定操作员的指定菜单操作权限
        /// </summary>
        /// <param name="menuId"></param>
        /// <param name="operId"></param>
        /// <param name="tradeType"></param>
        /// <returns></returns>
        OperationRights GetOperationRight(string menuId, string operId, string tradeType);

        /// <summary>
        /// 获取指定操作员数据权限信息
        /// </summary>
        /// <param name="operId"></param>
        /// <returns></returns>
        List<DataRight> GetDataRights(string operId);

        /// <summary>
        /// 获取指定操作员所属用户组的服务单数据权限信息
        /// </summary>
        /// <param name="operId"></param>
        /// <returns></returns>
        List<DataRight> GetServiceDataRights(string operId);

        /// <summary>
        /// 获取操作员所属用户组的价格权限
        /// </summary>
        /// <param name="operId"></param>
        /// <returns></returns>
        List<PriceGrantType> GetPriceRights(string operId);

        /// <summary>
        /// Resolves which branches the operator may work with. The area flag and area number widen
        /// the scope beyond the login branch.
        /// </summary>
        GrantBranch GetGrantBranch(string operId, string loginBranchNo, bool isAreaOper, string branchAreaNo);
        /// <summary>
        /// Variant of GetGrantBranch that takes an extra type filter. The default "-1" is passed
        /// when callers give no type.
        /// </summary>
        GrantBranch GetGrantBranch1(string operId, string loginBranchNo, bool isAreaOper, string branchAreaNo, string type = "-1");
        /// <summary>
        /// Branch set built from the given branch numbers. The list is optional and defaults to
        /// null.
        /// </summary>
        GrantBranch GetBranchWarehouse(List<string> branchnos = null);
        /// <summary>
        /// Branch scope used when entering or querying sheets, as opposed to the general scope from
        /// GetGrantBranch.
        /// </summary>
        GrantBranch GetGrantBranchForSheet(string operId, string loginBranchNo, bool isAreaOper, string branchAreaNo);

        /// <summary>
        /// Sheet-scope variant that also takes the login trade type and the same optional type
        /// filter, defaulting to "-1".
        /// </summary>
        GrantBranch GetGrantBranchForSheet1(string operId, string loginBranchNo, string loginTradeType, bool isAreaOper, string branchAreaNo, string type = "-1");

        /// <summary>
        /// 是否有检验盘点权限
        /// </summary>
        /// <param name="operId"></param>
        /// <returns></returns>
        bool HasStockRight(string operId);
        /// <summary>
        /// 是否有查看其它门店库存权限
        /// </summary>
        /// <param name="operId"></param>
        /// <returns></returns>
        bool HasOtherStockRight(string operId);
        /// <summary>
        /// Tells whether the operator holds the super grant flag.
        /// </summary>
        bool SuperGrant_flag(string operId);

        /// <summary>
        /// Applies a menu status change. The outcome comes back as an ExecuteResult rather than an
        /// exception.
        /// </summary>
        ExecuteResult Execute(MenuStatusCommand command);

        /// <summary>
        /// 判断是否开启调试功能
        /// </summary>
        /// <returns></returns>
        bool IsTest();

        /// <summary>
        /// 判断是否开启商城对接功能
        /// </summary>
        /// <returns></returns>
        bool IsWxdEnabled { get; }

        /// <summary>
        /// 获取商城连接token
        /// </summary>
        /// <param name="reset">是否强制刷新，限一部打印测试功能使用</param>
        /// <returns></returns>
        string GetWxdToken(bool reset = false, GlobalVar gvar = null);

        /// <summary>
        /// 获取小程序域名
        /// </summary>
        /// <returns></returns>
        string GetWxdMenuDomain();

        /// <summary>
        /// 获取连接webapi域名
        /// </summary>
        /// <returns></returns>
        string GetWxdApiDomain();

        /// <summary>
        /// 获取企业ID--开通时自动分配
        /// </summary>
        /// <returns></returns>
        string GetWxdShopId();


        /// <summary>
        /// 获取商城连接和二维码
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        bool SaveWxdQrCode(ref string msg);

        /// <summary>
        /// Looks up the stored QR code file for the given code type. The file name comes back
        /// through qrCodeFile and any error text through msg, so check the bool before using
        /// either.
        /// </summary>
        bool GetWxdQrCodeName(string qrcode_type, out string qrCodeFile, ref string msg);

        /// <summary>
        /// Tells whether the newer shop linkage mode is active.
        /// </summary>
        bool IsWx3();
    }
}
