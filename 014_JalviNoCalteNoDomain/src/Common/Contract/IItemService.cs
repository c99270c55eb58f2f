using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Entity;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Common.Contract
{
    /// <summary>
    /// 商品相关基础信息、价格查询服务
    /// </summary>
    public interface IItemService
    {
        /// <summary>
        /// 获取商品信息和价格
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="dicQueryParams"></param>
        /// <param name="operId"></param>
        /// <param name="itemNo"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        List<JObject> GetItems(string type, string id, Dictionary<string, object> dicQueryParams, string operId, string itemNo, int? pageIndex, int? pageSize, out int total);

        /// <summary>
        /// Returns stock and price reference data for one item at a branch. isOtherStock asks for
        /// other-branch stock.
        /// </summary>
        ReferenceInfoDTO GetItemStockPrice(string itemNo, string branchNo, bool isOtherStock);

        /// <summary>
        /// 验证商品编码是否存在
        /// </summary>
        /// <param name="itemNo">输入的商品编码</param>
        /// <returns></returns>
        string CheckItemNoExist(string itemNo);

        /// <summary>
        /// 检查编码是否存在
        /// </summary>
        /// <param name="itemNos"></param>
        /// <returns></returns>
        Dictionary<string, string> CheckItemNosExits(List<string> itemNos);

        /// <summary>
        /// 传入要获取的商品编码，批量获取商品信息
        /// </summary>
        /// <param name="itenos">要获取的商品编码</param>
        /// <returns></returns>
        List<t_bd_item_info> GetItemsByItemNo(List<string> itenos);

        /// <summary> <para>描述: 商品档案数据权限判断 -- 服务权限及首层配方不合格品档案权限</para>
        /// </summary>
        /// <param name="itemNo"> 商品编码集合 </param>
        /// <param name="operId"> 当前操作员编码 </param>
        /// <param name="errorMsg"> 提示信息 </param>
        /// <returns> 返回集合：存在没有权限的商品则集合较大，无权限时给 errorMsg 变量赋值反之则没变 </returns>
        List<string> CheckItemDataRight(List<string> itemNo, string operId, ref string errorMsg);

        /// <summary>
        /// 检查商品档案是否都在当前供应商供货范围
        /// </summary>
        /// <param name="itemNo">商品编码集合</param>
        /// <param name="supplyNo">供应商编码</param>
        /// <param name="errorMsg">提示消息</param>
        /// <returns></returns>
        bool CheckItemIsInRightSupply(List<string> itemNo, string supplyNo, ref string errorMsg);

        /// <summary>
        /// Maps an item number to the related item number used by the fourth combination mode.
        /// </summary>
        string GetItemNoForComb4(string itemNo);
    }
}
