/*
 * Maintains the list of goods that can be given as VIP gifts: searching it by keyword, adding
 * items, deleting a selection, editing each item's remark in the grid and printing the list. The
 * grid gets its rows through gvItemCls_Bind and ClsDataBind, which read the keyword box and call
 * the VIP info business object. The item numbers to add and the selected record arrive in hidden
 * text boxes. Adding starts with a postback whose source is btnSet and whose argument names the
 * function; Page_Load routes it to ExecFunc and then to SelectItems.
 */
using AjaxPro;
using Microsoft.Reporting.WebForms;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ProCode_Vip_VipGiftGoodsSet : BasePage
{
    private RMVipInfoBll _bll = new RMVipInfoBll();

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof
            (ProCode_Vip_VipGiftGoodsSet), base.Page);

        // Runs on every request because a postback can change the box: the placeholder text is
        // shown grey and any real keyword black.
        if (txtQuery.Text == "关键字可输入货号、自编码、名称进行查询")
        {
            txtQuery.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            txtQuery.ForeColor = System.Drawing.Color.Black;
        }

        if (!IsPostBack)
        {
            // Pressing Enter in the keyword box clicks the query button on the client instead of
            // submitting the form.
            txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnQuery.ClientID + "').click();return false; }");
            gvItemCls.DataTableBing();
        }

        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 79);selectText();", Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemCls', 'SheetDetailDiv')", Page);

        string eventSource = Request.Params.Get(postEventSourceID);
        string eventArgument = Request.Params.Get(postEventArgumentID);
        // Only a postback whose event source is btnSet's client ID and whose argument is non-empty
        // is routed to ExecFunc.
        if ((eventSource == "ctl00_MPContent_btnSet") && (!string.IsNullOrEmpty(eventArgument)))
        {
            ExecFunc(eventArgument);
        }
    }

    protected void btnSet_Click(object sender, EventArgs e)
    {
        // Requires menuId in the query string; column settings are keyed by menu, type 1 and
        // operator, the same key gvItemCls_Bind reads.
        string menuID = Request.QueryString["menuId"].ToString();
        int typeID = 1;
        BasePage.OpenColumnsSettingWindow(menuID, typeID, BasePage.GVar.OperId, gvItemCls, Page, this.btnQuery.ClientID, null);
    }

    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (gvItemCls.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", Page);
            return;
        }

        //如果是演示版或无锁状态下判断打印功能是否被锁定

        if (BasePage.GVar.IsDemo || BasePage.GVar.IsNoneDog)
        {
            // When GVar.IsDemo or GVar.IsNoneDog is set, printing goes ahead only if
            // print_demo_use is "1".
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport tmpq = new CommReport();

        string menuID = Request.QueryString["MenuId"].ToString();
        string rptname = "BasicCode";

        ReportParameter p1 = new ReportParameter("inoper_id", BasePage.GVar.OperName);
        ReportParameter p2 = new ReportParameter("print_title", EVMETOR.ISHOP4.BLL.CommonBLL.GetMenuName(menuID).Trim());
        ReportParameter p3 = new ReportParameter("searchTime", "");

        ReportParameter[] rptParamArray = { p1, p2, p3 };
        PagingBase allPageModel = new PagingBase();
        // GeAllData asks for every matching row rather than one page, so the printout covers the
        // whole keyword result.
        allPageModel.GeAllData = true;

        tmpq.menuId = menuID;
        tmpq.listDf = this.gvItemCls.Columns;
        tmpq.rptParam = rptParamArray;

        tmpq.dtdata = this.ClsDataBind(allPageModel).ResultDt;

        // The report job reaches ReportShow.aspx through session under pintQryData; only the
        // report name and menu id go in the URL, both URL-encoded.
        Session["pintQryData"] = tmpq;

        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + HttpUtility.UrlEncode(rptname) + "&menuId=" + HttpUtility.UrlEncode(menuID) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        hidSheet_No.Text = "";
        hidItemNO.Text = "";

        gvItemCls.DataTableBing();
    }

    public PagingBase ClsDataBind(PagingBase pageModel)
    {
        string query = txtQuery.Text.Trim();
        // Placeholder text is passed to the query as an empty keyword.
        if (query == "关键字可输入货号、自编码、名称进行查询")
        {
            query = "";
        }

        // Every load, including the one done for printing, clears the selected record and the
        // pending item numbers.
        hidSheet_No.Text = "";
        hidItemNO.Text = "";

        pageModel = _bll.GetGiftGoodsInfo(query, pageModel);
        return pageModel;
    }

    protected void gvItemCls_Bind()
    {
        //列
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvItemCls);
        PagingBase pgb = ColumnsSetting.GetPagingModel(gvItemCls);
        pgb = ClsDataBind(pgb);
        ColumnsSetting.SetPagingModel(pgb, gvItemCls);
    }

    protected void gvItemCls_CellEdit(object sender, GridViewCellEventArgs e)
    {
        DataRow dr = e.CurrentRow;

        //备注
        if (e.ColumnName.ToLower() == "bz")
        {
            string itemno = dr["item_no"].ToString().Trim();
            string bz = dr["bz"].ToString().Trim();

            // A remark edit is written at once, keyed by item_no.
            _bll.UpdateGiftGoods(itemno, bz);
        }
    }

    protected void gvItemCls_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }

    public void ExecFunc(string funcName)
    {
        if (funcName == "SelectItems")
        {
            this.SelectItems();
        }
    }

    protected void btnDeleteItem_Click(object sender, EventArgs e)
    {
        string sheetno = hidSheet_No.Text;
        if (string.IsNullOrEmpty(sheetno))
        {
            Alert("请先选择需删除的记录！", Page);
            return;
        }

        // A non-empty result lists goods already presented, and the whole deletion is then
        // refused.
        string strUnPresented = _bll.GetPresentedGiftGoods(sheetno);
        if (strUnPresented != "")
        {
            Alert("删除失败，所选商品存在不能删除的已赠送状态商品，具体商品如下：" + "\r\n" + strUnPresented.ToString(), Page);
            return;
        }

        //删除光标对应项
        _bll.DeleteGiftGoods(sheetno);

        //重新加载表身
        btnQuery_Click(null, null);

        Alert("删除成功！", Page);
    }

    protected bool SelectItems()
    {
        string itemnos = hidItemNO.Text.ToString().Trim();
        if (string.IsNullOrEmpty(itemnos))
        {
            return false;
        }

        // Any rows returned are items already on the list; their numbers are joined as "[A]、[B]"
        // for the alert, and nothing is saved.
        DataTable dt = _bll.JugleGiftGoodsExist(itemnos);
        if (dt.Rows.Count > 0)
        {
            string errorInfo = "";
            foreach (DataRow dr in dt.Rows)
            {
                errorInfo += (errorInfo != "" ? "、" : "") + "[" + dr["item_no"].ToString().Trim() + "]";
            }
            Alert("新增商品中存在已保存项，请重新进行选择，已存在商品的具体编号如下：" + errorInfo.ToString(), Page);
        }
        else
        {
            //保存
            _bll.SaveGiftGoods(itemnos);

            Alert("新增成功！", Page);

            //重新加载表身
            btnQuery_Click(null, null);
        }

        // Returns false only when no items were picked; a rejected batch and a saved batch both
        // return true.
        return true;
    }


}
