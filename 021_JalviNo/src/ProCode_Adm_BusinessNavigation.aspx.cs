/*
 * Renders the business navigation for a menu. It reads menuId and tradeType from the query string,
 * loads the matching entry from ~/Xml/navigation.xml and writes its decoded HTML into
 * literContent. It also collects into hidMenu the menu ids the operator has under the menu's
 * first-letter group. For menu C000 it lists in hidIsShowRpt the report names whose codes are
 * missing. All of this runs only on first load.
 */
using System;
using EVMETOR.ISHOP4.BLL.Adm; 
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.MODEL.Adm;
using JalviNo.CalteNo.WebApi;
using System.Data;
using System.Collections.Generic;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Application.Core.Dto.Stock;

public partial class ProCode_Adm_BusinessNavigation : BasePage
{
    SYSMenuBll _objMenu = new SYSMenuBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            LoadPageData();
        }
    }

    /// <summary>
    /// 加载页面数据
    /// </summary>
    private void LoadPageData()
    {
        string menuId = this.Page.Request.QueryString["menuId"];
        string tradeType = Request.QueryString["tradeType"];
        // If either query value is missing, a plain message is shown and no navigation is loaded.
        if (string.IsNullOrEmpty(menuId) || string.IsNullOrEmpty(tradeType))
        {
            literContent.Text = "没有业务导航";
            return;
        }
        string xPath = Server.MapPath("~/Xml/navigation.xml");
        try
        {
            NavigationBll _bll = new NavigationBll();
            // Only the part of tradeType after its sixth character is passed; "abcdef12" gives
            // "12", and six characters or fewer give an empty string.
            EVMETOR.ISHOP4.MODEL.Adm.Navigation _oNavigation = _bll.GetNavigation(menuId, xPath, tradeType.Length > 6 ? tradeType.Substring(6) : "");
            if (_oNavigation == null)
            {
                literContent.Text = "<div class=\"adbasic nav_none\">呜呜，此菜单没有业务导航！！！</div>";
                return;
            }
            string strTradeType = GVar.TradeType.Trim();
            string strMenuIds = "";
            // Sub-menus are looked up by the first character of menuId, so "C000" gives "C". The
            // check above guarantees menuId is not empty here.
            IList<t_sys_menu_sub> li_SubMenul = this._objMenu.GetSubMenu(GVar.OperId, strTradeType, menuId.Substring(0, 1));
            if (li_SubMenul != null && li_SubMenul.Count > 0)
            {
                // For an area operator logged in at branch 0000, module menus are read with trade
                // type "99". The sub-menu list above was already fetched with the real trade type.
                if (GVar.LoginBranchNo.Trim() == "0000" && GVar.IsAreaOper)
                    strTradeType = "99";
                foreach (t_sys_menu_sub _menuSub in li_SubMenul)
                {
                    IList<t_sys_menu> li_Menul = _objMenu.GetModuMenu(GVar.OperId, strTradeType, _menuSub.sub_id);
                    if (li_Menul != null)
                    {
                        foreach (t_sys_menu _menu in li_Menul)
                        {
                            strMenuIds += _menu.menu_id + "|";
                        }
                    }
                }
            }
            // Ids are joined with '|' and the trailing separator is trimmed, giving for example
            // "A1|A2"; the value is empty when nothing matched.
            hidMenu.Value = strMenuIds.TrimEnd(new char[] { '|' });
            literContent.Text = Server.HtmlDecode(_oNavigation.Content);
            if (menuId == "C000")
            {
               
                string reportCode = "'C301','C302','C303'";
                string strReportName = "进销存日报表|周结|进销存周报表";
                string[] strReportNames = strReportName.Split('|');
                string visableDiv = "";
             
                DataTable dtReports = new NavigationBll().GetRptCode(reportCode);
                if (dtReports.Rows.Count > 0)
                {
                    // Codes and names pair by index: C301 with 进销存日报表, C302 with 周结 and C303 with
                    // 进销存周报表. Names whose code has no row are collected, so if only C301 is found
                    // the value is "周结|进销存周报表". When no code is found at all, hidIsShowRpt is left
                    // unchanged.
                    for (int i = 0; i < reportCode.Split(',').Length; i++)
                    {
                        DataRow[] drs = dtReports.Select("menu_id = '" + reportCode.Split(',')[i].Replace("'", "") + "'");
                        if (drs.Length == 0)
                        {
                            visableDiv = visableDiv + strReportNames[i] + "|";
                        }
                    }
                    hidIsShowRpt.Value = visableDiv.TrimEnd(new char[] { '|' });
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
}
