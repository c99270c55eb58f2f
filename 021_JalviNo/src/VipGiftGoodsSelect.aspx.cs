/*
 * Lets the user search gift goods by item number, own code, category and brand, then pick one and
 * set a validity period and quantity for the gift. Search results come from the VIP info business
 * object, and the picked item is tracked in hidden text boxes filled on the client. btnSave_Click
 * only validates these inputs and then runs the client script RetSelValue, so nothing is stored on
 * the server here.
 */
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ProCode_Vip_VipGiftGoodsSelect : BasePage
{
    private RMVipInfoBll _bll = new RMVipInfoBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof
            (ProCode_Vip_VipGiftGoodsSelect), base.Page);

        if (!IsPostBack)
        {
            gvItemCls.ResetEmptyData();

            // On first load the period defaults to today through one month later, in yyyy-MM-dd
            // form.
            txtPStartDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
            txtPEndDate.Text = DateTime.Now.AddMonths(1).ToString("yyyy-MM-dd");
        }

        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 79);selectText();", Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemCls', 'SheetDetailDiv')", Page);
    }

    protected void btnPQuery_Click(object sender, EventArgs e)
    {
        // A new search clears the previous pick, so it isn't kept alongside the new results.
        hidSheet_No.Text = "";
        hidItemNO.Text = "";

        gvItemCls_Bind();
    }

    protected void gvItemCls_Bind()
    {
        string itemno = txtPItemNo.Text.ToString().Trim();
        string subno = txtPSubno.Text.ToString().Trim();
        string cls = ucPCls.objNo.Text.ToString().Trim();
        string brand = ucPBrand.objNo.Text.ToString().Trim();

        DataTable dt = _bll.GetGiftGoodsDT(itemno, subno, cls, brand);
        // An empty result shows the grid's empty state instead of binding zero rows.
        if (dt.Rows.Count == 0)
        {
            gvItemCls.ResetEmptyData();
            return;
        }
        gvItemCls.DataSource = dt;
        gvItemCls.DataBind();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        string sheetno = hidSheet_No.Text.ToString().Trim();
        string startdate = txtPStartDate.Text.ToString().Trim();
        string enddate = txtPEndDate.Text.ToString().Trim();
        string qty = txtPNum.Text.ToString().Trim();

        // Today as a short date string with no time part, so the start-date check compares whole
        // days: a start of today passes and a start of yesterday fails.
        string sdate = DateTime.Now.ToShortDateString();

        if (sheetno == "")
        {
            Alert("需选择相应的赠送商品！", Page);
            return;
        }
        if (startdate == "")
        {
            Alert("需选择相应的赠送有效开始日期！", Page);
            return;
        }
        if (enddate == "")
        {
            Alert("需选择相应的赠送有效结束日期！", Page);
            return;
        }
        if (qty == "")
        {
            Alert("需选择相应的赠送数量！", Page);
            return;
        }
        // Non-numeric text is rejected with the same alert as a non-positive quantity.
        decimal qtyValue;
        if (!decimal.TryParse(qty, out qtyValue) || qtyValue <= 0)
        {
            Alert("赠送数量需大于0！", Page);
            return;
        }
        DateTime startValue, endValue;
        if (!DateTime.TryParse(startdate, out startValue) || !DateTime.TryParse(enddate, out endValue))
        {
            Alert("赠送有效日期格式不正确！", Page);
            return;
        }
        if (Convert.ToDateTime(sdate) > Convert.ToDateTime(startdate))
        {
            Alert("赠送有效开始日期不能小于当前日期！", Page);
            return;
        }
        // Start and end may be equal, which gives a one-day period.
        if (Convert.ToDateTime(startdate) > Convert.ToDateTime(enddate))
        {
            Alert("赠送有效开始日期不能大于赠送有效结束日期！", Page);
            return;
        }
        RegisterJs2("retV", "RetSelValue();", Page);
    }
}
