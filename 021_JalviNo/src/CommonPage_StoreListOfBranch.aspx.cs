/*
 * Popup selection page whose grid gvList is bound on first load and bound again whenever the
 * hidden query button posts back.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.BaseUtility;
using EVMETOR.Common;
using EVMETOR.WebControl;

/// <summary>
/// Function   :公共弹出页->门店仓库列表 
/// </summary>
public partial class CommonPage_StoreListOfBranch : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            gvList.DataTableBing();
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        // Runs on every request before render. A missing type_no defaults to Store, which also
        // sets the window title, and the value is kept in hidTypeNo.
        string type_no = Request.QueryString["type_no"];
        if (string.IsNullOrEmpty(type_no))
            type_no = "Store";

        if (type_no == "Store")
            Title = "仓库选择";

        hidTypeNo.Text = type_no;
        base.OnPreRender(e);
    }

    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        gvList.DataTableBing();
    }

    protected void gvList_Bind()
    {
    }
}
