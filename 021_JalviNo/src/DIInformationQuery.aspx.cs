/*
 * Shows a paged grid of delivery documents for the logged-in branch, filtered by sheet number,
 * sending branch and order status. On first load it hides the master page's filter and print
 * buttons. Binding loads the grid's column and paging settings, lets DIInformationBll fill the
 * paging model and writes it back to the grid.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using EVMETOR.ISHOP4.BLL.Adm;

public partial class ProCode_Adm_DIInformationQuery : BasePage
{
    #region 页面事件

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ((HtmlButton)this.Master.FindControl("btnFiltrate")).Visible = false;
            ((HtmlButton)this.Master.FindControl("btnPrint")).Visible = false;
        }


    }
    #endregion

    #region 绑定门店配送信息

    protected void gvRpt_Bind()
    {
        // Settings are keyed by the menuId query value, and Request["menuId"] being absent throws
        // at Trim.
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvRpt);
        var pageBase = ColumnsSetting.GetPagingModel(this.gvRpt);
        var conditions = this.GetConditions();

        DIInformationBll oDIInformationBll = new DIInformationBll();
        oDIInformationBll.GetBranchDIInfo(pageBase, conditions);

        ColumnsSetting.SetPagingModel(pageBase, this.gvRpt);
    }
    #endregion

    #region 获取条件
    /// <summary>
    /// 获取条件
    /// </summary>
    /// <returns></returns>
    Dictionary<string, string> GetConditions()
    {
        // Every query includes the login branch, so only that branch's records are requested.
        return new Dictionary<string, string>
        {
            { "branch_no", GVar.LoginBranchNo.ToString() },
            { "sheet_no", this.txtSheetNo.Text.ToString().Trim() },
            { "outBranch_no", this.txtBranchOut.objNo.Text.ToString().Trim() },
            { "orderStatus", this.ddlStatus.SelectedValue }
        };
    }

    #endregion
}
