/*
 * Returns the current operator's tool menu entries as a JSON string for page script. It reads the
 * session's operator, branch, area and data-grant values from BasePage.GVar, together with several
 * system parameters. It reduces the item data grant to a mode plus a category or brand list, and
 * passes everything to SysToolBll.GetToolList. It then resolves each entry's MenuUrl before
 * serializing the list with JavaScriptSerializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using JalviNo.CalteNo.Common;
using System.Net.NetworkInformation;
using System.Web.Services;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;

public partial class ProCode_Adm_SysTool : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// 获取主工具菜单
    /// </summary>
    /// <returns></returns>
    [WebMethod]
    public static string GetToolMenu()
    {
        string OperatorID = BasePage.GVar.OperId;
        string Branch = BasePage.GVar.LoginBranchNo;
        string TradeType = BasePage.GVar.TradeType;
        string GrantBranch = BasePage.GetDataGrantBranch();
        bool IsArea = BasePage.GVar.IsAreaOper;
        string BranchArea = string.Empty;
        string DataGrant = string.Empty;
        string DataItemType = string.Empty;
        string DataItemBrand = string.Empty;
        if (IsArea)
        {
            // BranchArea is only set for area operators; for others it stays empty.
            BranchArea = BasePage.GVar.CBranchAearNo;
        }
        //根据系统参数查询配置审批权限
        string ApprHq = PubClass.GetSystemValue("trans_appr_hq");
        // An empty system value is treated as unset, so both approval modes fall back to "1"
        // before they reach GetToolList.
        if (ApprHq == "")
        {
            ApprHq = "1";
        }
        string ApprOther = PubClass.GetSystemValue("trans_appr_area");
        if (ApprOther == "")
        {
            ApprOther = "1";
        }
        //权限
        if (PubClass.GetSystemValue("price_data_grant") == "0" || BasePage.GVar.OperId == "1001")
        {
            DataGrant = "ALL";
        }
        else if (BasePage.GVar.DataGrantType.Equals("0"))   //0:品类权限，1品牌权限
        {
            // A blank list, or one reading "ALL" in any case, leaves DataGrant as an empty string
            // rather than "ALL". For example, a category grant of " C01,C02 " gives DataGrant "0"
            // and DataItemType "C01,C02".
            if (!string.IsNullOrEmpty(BasePage.GVar.ItemClsDataGrant.Trim()) && !BasePage.GVar.ItemClsDataGrant.Trim().ToUpper().Equals("ALL"))
            {
                DataGrant = "0";
                DataItemType = BasePage.GVar.ItemClsDataGrant.Trim();
            }
        }
        else if (BasePage.GVar.DataGrantType.Equals("1"))
        {
            if (!string.IsNullOrEmpty(BasePage.GVar.ItemBrandDataGrant.Trim()) && !BasePage.GVar.ItemBrandDataGrant.Trim().ToUpper().Equals("ALL"))
            {
                DataGrant = "1";
                DataItemBrand = BasePage.GVar.ItemBrandDataGrant.Trim();
            }
        }
        else
        {
            DataGrant = "ALL";
        }

        // 1 没有新消息提醒权限 0 有新消息打开权限
        List<SysToolMod> datasource;
        // For operator 1001 no query runs unless adm_no_msgRemind is "0". The empty list then
        // serializes to "[]".
        if (OperatorID.Trim() == "1001" && !PubClass.GetSystemValue("adm_no_msgRemind").Equals("0"))
        {
            datasource = new List<SysToolMod>();
        }
        else
        {
            datasource = SysToolBll.GetToolList(
           OperatorID,    //操作员
           Branch,  //门店号
           GrantBranch, //数据权限门店
           TradeType,   //门店性质
           DataGrant,   //菜单数据权限方式
           DataItemType,    //品类数据权限
           DataItemBrand,   //品牌数据权限
           IsArea,  //是否区域操作员
           ApprHq,  //总部审批权限配置方式
           ApprOther,   //辖内审批权限配置方式
           BranchArea   //操作员区域门店
           );
        }
        // A bare Control serves only for ResolveUrl, which turns "~/"-based MenuUrl values into
        // client paths. A null MenuUrl becomes an empty string, and the resolved value is written
        // back to the same list entry.
        System.Web.UI.Control utils = new System.Web.UI.Control();
        for (int i = 0; i < datasource.Count(); i++)
        {
            SysToolMod navMod = datasource.ElementAt(i);
            datasource.ElementAt(i).MenuUrl = utils.ResolveUrl(navMod.MenuUrl ?? "");
        }

        // The output is a JSON array with one object per SysToolMod and its public properties, in
        // GetToolList order.
        System.Web.Script.Serialization.JavaScriptSerializer jsSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        jsSerializer.Serialize(datasource, sb);
        return sb.ToString();
    }

}
