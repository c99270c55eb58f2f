/*
 * Code-behind for a popup that lists areas in a GridViewEx grid. On first load, and whenever
 * hidQuery is clicked, it asks gvList to rebind through DataTableBing. gvList_Bind reads type_no
 * from the query string, defaulting to Area. It loads rows through BDItemBrandBll.SelectArea,
 * filtered by the trimmed search text and the logged-in operator's GVar values, and hands the
 * table to gvList.DtSource.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.WebControl;
using EVMETOR.WebControlBasePage;

public partial class CommonPage_AreaWindow : BasePage
{
    /// <summary>
    /// 页加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            /*获取页面类型*/
            string pageType = Request.QueryString["type_no"];
            if (string.IsNullOrEmpty(pageType))
                pageType = "Area"; //默认为区域

            // hidTypeNo keeps the resolved type on the page, but gvList_Bind reads type_no again
            // from the query string instead of this box.
            hidTypeNo.Text = pageType; //为本页类型赋值
            gvList.DataTableBing();
        }
    }


    /// <summary>
    /// 查询按钮click事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        gvList.DataTableBing();
    }

    /// <summary>
    /// 综合查询列表绑定
    /// </summary>
    protected void gvList_Bind()
    {
        string pageType = Request.QueryString["type_no"];
        if (string.IsNullOrEmpty(pageType))
            pageType = "Area"; //默认为区域

        DataTable dt = null;
        Dictionary<string, string> ht = new Dictionary<string, string>();
        if (pageType == "Area")
        {
            string operid = GVar.OperId;
            string branchNo = GVar.LoginBranchNo;
            bool isAreaoper = GVar.IsAreaOper;
            string cBranchAearNo = GVar.CBranchAearNo;
            BDItemBrandBll bll = new BDItemBrandBll();
            dt = bll.SelectArea(this.txtQuery.Text.Trim(), operid, branchNo, isAreaoper, cBranchAearNo);
            dt.Columns["branch_clsno"].ColumnName = "branch_clsno";
            dt.Columns["branch_clsname"].ColumnName = "branch_clsname";
        }

        // Any type other than Area leaves dt null, so binding throws instead of showing an empty
        // grid.
        if (dt == null)
            throw new Exception("设置信息残缺！");
        this.gvList.DtSource = dt;
    }
}
