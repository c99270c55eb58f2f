/*
 * Maintains a tree of item classes and a grid of items for the dish exchange: the tree lists
 * classes, and the grid shows items filtered by the selected class and a keyword. Buttons add,
 * edit and delete classes and items. State passes between postbacks through hidden text boxes:
 * hidClsNo holds the current class, hidParentCls the node to reselect, hidSheet_No the ticked item
 * numbers and hidItemNO the items picked for import. The list, delist and sync actions read the
 * stored shop id, decrypt it with DESDecrypt, and post JSON for each item or class to the remote
 * exchange handler. They change local status only after each post returns something other than
 * "error". Grid data comes from ClsDataBind(PagingBase), which combines the keyword box, hidClsNo
 * and the ViewState query flag.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.WebControl;
using Microsoft.Reporting.WebForms;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Web;
using System.Security.Cryptography;

/// <summary>
/// WFrmItemInfo 的摘要说明
/// </summary>
public partial class ProCode_Weixin_WItemInfo : BasePage
{
    /// <summary>
    /// Business object for the class table; it is shared by the tree binding, the duplicate check,
    /// save and delete.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.t_bd_item_cls_weixin _objItemCls = new EVMETOR.ISHOP4.BLL.t_bd_item_cls_weixin();
    private EVMETOR.ISHOP4.BLL.SYSColumnsBll _objColumnBll = new EVMETOR.ISHOP4.BLL.SYSColumnsBll();

    public ProCode_Weixin_WItemInfo()
    { }
    /// <summary>
    /// Runs on every request. Wiring and first binding happen only on the initial GET, while layout
    /// scripts and the manual postback dispatch at the end run on postbacks too.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        AjaxPro.Utility.RegisterTypeForAjax(typeof(ProCode_Weixin_WItemInfo), Page);

        // The keyword box holds a hint text instead of being empty, so that exact text is drawn
        // grey; ClsDataBind treats the same text as an empty keyword.
        if (txtQuery.Text == "关键字可输入编码、名称进行查询")
        {
            txtQuery.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            txtQuery.ForeColor = System.Drawing.Color.Black;
        }

        if (!IsPostBack)
        {
            // Pressing Enter in the keyword box clicks the query button on the client, so Enter
            // runs a search instead of submitting whatever default button the form has.
            this.txtQuery.Attributes.Add("onkeydown", "if(event.keyCode==13) {$('#" + btnQuery.ClientID + "').click();}");
            // The client function RunCheck receives the id of hidClsNo; returning false from
            // onclick stops the delete postback on the client.
            this.btnDelete.Attributes.Add("onclick", "if(!RunCheck('" + this.hidClsNo.ClientID + "')) return false;");
            this.btnSave.Attributes.Add("onkeydown", "if(event.keyCode==13){$('#" + btnSave.ClientID + "').click();try{document.all." + txtClsNO.ClientID + ".focus();}catch(e){document.all." + txtClsName.ClientID + ".focus();}}");

            // Mode "0" means the class is picked through the txtItemCls picker, which then fills
            // txtClsNO; any other mode lets the user type the code directly.
            if (rdbMode.SelectedValue == "0")
            {
                txtClsNO.Enabled = false;
                txtItemCls.ctlEnabled = true;
            }
            else
            {
                txtItemCls.ctlEnabled = false;
                txtClsNO.Enabled = true;
            }

            // An empty selection leaves no class matching, so BindTree selects the root node.
            BindTree("");

            ClsDataBind();

            this.gvItemCls.DataTableBing();

            // ComPage=1 means the page is embedded for selection from another page, so buttons
            // that would leave or reconfigure the page are hidden.
            if (SIString.TryStr(Request.QueryString["ComPage"]).Trim() == "1")
            {
                btnDelete.Visible = false;
                btnPrint.Visible = false;
                btnSet.Visible = false;
                btnReturn.Visible = false;
            }
        }
        // The layout scripts are registered on postbacks as well, because an async postback
        // replaces the markup they size.
        RegisterJs2("divHegith", "SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 79);selectText();", this.Page);
        RegisterJs2("", "SetHeader('div_RootHeader','ctl00_MPContent_gvItemCls', 'SheetDetailDiv')", this.Page);

        // postEventSourceID and postEventArgumentID hold the names of the standard __EVENTTARGET
        // and __EVENTARGUMENT form fields. Client script can post back with btnSet's rendered id
        // as the source and a function name as the argument. The hard-coded id only matches while
        // the content placeholder keeps the ctl00_MPContent prefix.
        string post_back_name = Request.Params.Get(postEventSourceID);
        string post_back_param = Request.Params.Get(postEventArgumentID);
        if (post_back_name == "ctl00_MPContent_btnSet" && !string.IsNullOrEmpty(post_back_param))
        {
            // Only "SelectItems" is dispatched, which imports the items listed in hidItemNO into
            // the current class.
            this.ExecFunc(post_back_param);
        }
    }

    /// <summary>
    /// Refuses to add below the configured class depth and then opens the entry panel cleared for a
    /// new class.
    /// </summary>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // Two characters of code per level: a value longer than 12 already has at least seven
        // levels, so this check applies whatever item_cls_level says.
        if (this.TVItemType.SelectedNode != null
          && this.TVItemType.SelectedNode.Value.Length > 12)
        {
            Alert("目前系统设定无法新增6级及以下类别!", this.Page);
            return;
        }

        // The length limit is twice the configured level minus one. With level "4", a selected
        // node "010203" (length 6) still allows a child, while "01020304" (length 8) is rejected.
        string itemLeval = PubClass.GetSystemValue("item_cls_level");
        if (itemLeval == "6")
        {
            if (this.TVItemType.SelectedNode != null && this.TVItemType.SelectedNode.Value.Length > 10)
            {
                Alert("目前系统设定无法新增6级及以下类别!", this.Page);
                return;
            }
        }
        else if (itemLeval == "5")
        {
            if (this.TVItemType.SelectedNode != null && this.TVItemType.SelectedNode.Value.Length > 8)
            {
                Alert("目前系统设定无法新增5级及以下类别!", this.Page);
                return;
            }
        }
        else if (itemLeval == "4")
        {
            if (this.TVItemType.SelectedNode != null && this.TVItemType.SelectedNode.Value.Length > 6)
            {
                Alert("目前系统设定无法新增4级及以下类别!", this.Page);
                return;
            }
        }
        else if (itemLeval == "3")
        {
            if (this.TVItemType.SelectedNode != null && this.TVItemType.SelectedNode.Value.Length > 4)
            {
                Alert("目前系统设定无法新增3级及以下类别!", this.Page);
                return;
            }
        }
        else if (itemLeval == "2")
        {
            if (!string.IsNullOrEmpty(TVItemType.SelectedNode.Value)
               && TVItemType.SelectedNode.Value.Length > 2)
            {
                Alert("目前系统设定无法新增2级及以下类别!", this.Page);
                return;

            }
        }
        else if (itemLeval == "1")
        {
            if (!string.IsNullOrEmpty(this.TVItemType.SelectedNode.Value))
            {
                Alert("目前系统设定无法新增1级以下类别!", this.Page);
                return;
            }
        }

        lblClsTitle.Text = "类别新增";

        // Clearing hidClsNo is what makes btnSave_Click take the insert branch instead of the
        // update branch.
        this.hidClsNo.Text = "";
        this.txtItemCls.objNo.Text = "";
        this.txtItemCls.objName.Text = "";
        this.txtClsNO.Text = "";
        this.txtClsName.Text = "";
        chkInsert.Checked = true;
        chkInsert.Enabled = true;
        rdbMode.SelectedValue = "0";

        // The panel is opened by startup script after the postback, because the server only
        // changes its field values.
        RegisterJs2("clsInsertopenDiv", "openDiv('" + pnlInsert.ClientID + "');", this.Page);
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        RegisterJs2("clsModifyopenDiv", "openDiv('" + pnlInsert.ClientID + "');", this.Page);

    }

    protected void btnSaveItem_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Deletes the class in hidClsNo locally when it has no items, then sends the class code to the
    /// remote stopdishtype operation.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(this.hidClsNo.Text))
        {
            // IsExistsItem guards the delete, so a class that still has items is neither removed
            // locally nor sent to the remote side.
            if (_objItemCls.IsExistsItem(this.hidClsNo.Text))
            {
                Alert("此类别下包含商品，不允许删除！", Page);
                return;
            }
            _objItemCls.Delete(this.hidClsNo.Text.Trim());

            //删除类别

            EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin info_weixin = new EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin();

            // The shop id is stored encrypted; an empty value means no shop id was ever generated,
            // and nothing is sent.
            string shoppId = info_weixin.GetShopId();
            if (shoppId == "")
            {
                Alert("没有生成过商户ID，请使用微信对接程序生成商户ID后再使用此功能！", Page);
                return;
            }

            shoppId = DESDecrypt(shoppId);

            StringBuilder strParam = new StringBuilder();
            strParam.Append("{");
            // The JSON body is built by string formatting, so the class code and shop id are
            // inserted as they are, without escaping.
            strParam.AppendFormat("\"type_no\":\"{0}\",", this.hidClsNo.Text.Trim());
            strParam.AppendFormat("\"shopid\":\"{0}\"", shoppId);
            strParam.Append("}");
            StopItemCls(strParam.ToString(), shoppId, "0000");

            this.hidClsNo.Text = "";
            Alert("删除类别成功！", this.Page);
            // hidParentCls keeps the node to reselect, so the tree comes back with that branch
            // expanded.
            BindTree(this.hidParentCls.Text.Trim());
            this.gvItemCls.DataTableBing();
        }
    }

    /// <summary>
    /// Deletes every ticked item, but only when none of them is currently listed; any exception
    /// shows one failure message.
    /// </summary>
    protected void btnDeleteItem_Click(object sender, EventArgs e)
    {
        EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin bll_info = new EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin();
        if (string.IsNullOrEmpty(hidSheet_No.Text))
        {
            Alert("请先勾选一条记录！", Page);
            return;
        }
        try
        {
            List<string> objNo = new List<string>();
            string strNo = hidSheet_No.Text;
            // hidSheet_No holds item numbers separated by commas, for example "1001, 1002", which
            // becomes the list ["1001", "1002"].
            foreach (string strStr in strNo.Split(','))
            {
                objNo.Add(strStr.Trim());
            }

            {
                DataTable dtItem = bll_info.GetWItemByID(objNo);

                {
                    string o = "";
                    foreach (DataRow r in dtItem.Rows)
                    {
                        // A stopflag of "false" marks an item as listed. All listed numbers are
                        // gathered and shown in one message, so nothing is deleted if even one of
                        // them is listed.
                        if (r["stopflag"].ToString().ToLower() == "false")
                        {
                            o = o + r["item_no"].ToString().Trim() + ",";
                        }
                    }

                    if (!string.IsNullOrEmpty(o))
                    {
                        // Strips the trailing comma left by the concatenation loop: "1001,1002,"
                        // becomes "1001,1002".
                        o = o.Substring(0, o.Length - 1);
                        Alert("商品[" + o + "]是上架状态，不允许删除！", Page);
                        return;
                    }


                    foreach (string s in objNo)
                    {
                        bll_info.Delete(s.Trim());
                    }

                    Alert("删除成功！", Page);
                    this.gvItemCls.DataTableBing();
                }
            }
        }
        catch
        {
            Alert("删除失败！", Page);
        }
    }

    /// <summary>
    /// Opens the column settings dialog for this menu with definition type 1, the same type
    /// gvItemCls_Bind reads back.
    /// </summary>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        string menuId = Request.QueryString["menuId"].ToString();
        int defineType = 1;
        OpenColumnsSettingWindow(menuId, defineType, GVar.OperId, gvItemCls, this.Page, this.btnQuery.ClientID);
    }

    /// <summary>
    /// Fetches all rows (not just the visible page) under the current filters, hands them to the
    /// report viewer through the session and opens it in a new window.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        if (this.gvItemCls.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        // In demo or IsNoneDog mode, printing is blocked unless the system value print_demo_use is
        // "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }
        CommReport cr = new CommReport();
        string menuId = Request.QueryString["MenuId"].ToString();
        string rdlcName = "BasicCode";

        //过滤条件
        ReportParameter paraDepotName = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter paraPrint_Title = new ReportParameter("print_title", EVMETOR.ISHOP4.BLL.CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter paraTime = new ReportParameter("searchTime", "");
        ReportParameter[] para = { paraDepotName, paraPrint_Title, paraTime };

        PagingBase pageModel = new PagingBase();
        // GeAllData asks the paged query for every matching row, so the report is not cut to the
        // grid's page size.
        pageModel.GeAllData = true;

        cr.menuId = menuId;
        cr.listDf = this.gvItemCls.Columns;
        cr.rptParam = para;

        cr.dtdata = this.ClsDataBind(pageModel).ResultDt;

        // ReportShow.aspx reads the report definition from this session key, so it must be set
        // before the window opens.
        Session["pintQryData"] = cr;

        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + rdlcName + "&menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(menuId)) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    /// <summary>
    /// Sets the ViewState query flag to "1", which ClsDataBind passes to GetItemByID on this and
    /// later binds, then rebinds the grid.
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        strQurey = "1";
        this.gvItemCls.DataTableBing();
    }

    /// <summary>
    /// Saves the class panel: an empty hidClsNo means insert and anything else means update.
    /// Afterwards the panel either stays open for another entry or closes.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (this.hidClsNo.Text.Trim() == "")
        {
            //类别新增
            EVMETOR.ISHOP4.MODEL.t_bd_item_cls_weixin model = new EVMETOR.ISHOP4.MODEL.t_bd_item_cls_weixin();
            // In picker mode the typed boxes are filled from the picker, so the checks below
            // always run on txtClsNO and txtClsName.
            if (rdbMode.SelectedValue == "0")
            {
                txtClsNO.Text = txtItemCls.objNo.Text.Trim();
                txtClsName.Text = txtItemCls.objName.Text.Trim();
            }

            // Each failed check shows an alert and reopens the panel by script, because the
            // postback has closed the client-side overlay.
            if (string.IsNullOrEmpty(txtClsNO.Text))
            {
                Alert("请输入类别编号！", this.Page);
                RegisterJs("$('#BigDiv').remove();openDiv('" + this.pnlInsert.ClientID + "');", this.Page);
                this.rdbMode.SelectedValue = "0";
                return;
            }
            // A new class code may be at most two characters. For example, "01" passes and "010"
            // is rejected, which matches the two-characters-per-level depth rules in
            // btnInsert_Click.
            if (txtClsNO.Text.Trim().Length > 2)
            {
                Alert("请输入小于2位的类别编码！", this.Page);
                RegisterJs("$('#BigDiv').remove();openDiv('" + this.pnlInsert.ClientID + "');", this.Page);
                this.rdbMode.SelectedValue = "0";
                return;
            }
            if (string.IsNullOrEmpty(txtClsName.Text))
            {
                Alert("请输入类别名称！", this.Page);
                RegisterJs("$('#BigDiv').remove();openDiv('" + this.pnlInsert.ClientID + "');", this.Page);
                this.rdbMode.SelectedValue = "0";
                return;
            }
            model.item_clsno = txtClsNO.Text.Trim();
            model.item_clsname = txtClsName.Text.Trim();

            // The same method also serves Ajax calls from the client; here it is called directly
            // on the server, and "1" means the code already exists.
            if (IsHaveItemCls(model.item_clsno) == "1")
            {
                Alert("请不要重复添加此类别！", this.Page);
                RegisterJs("$('#BigDiv').remove();openDiv('" + this.pnlInsert.ClientID + "');", this.Page);
                this.rdbMode.SelectedValue = "0";
                return;
            }
            if (this.txtClsName.Text.ToString().Trim() == "")
            {
                Alert("类别名称不能为空！", this.Page);
                RegisterJs("$('#BigDiv').remove();openDiv('" + this.pnlInsert.ClientID + "');", this.Page);
                this.rdbMode.SelectedValue = "0";
                return;
            }

            try
            {
                // The tree is rebuilt only when Add reports success; an exception from Add becomes
                // a failure alert instead of an error page.
                if (_objItemCls.Add(model))
                {
                    BindTree(this.hidParentCls.Text.Trim());
                    Alert("保存成功！", this.Page);
                }
            }
            catch (Exception)
            {
                Alert("保存失败！", this.Page);
            }

        }
        else
        {
            //类别修改    
            EVMETOR.ISHOP4.MODEL.t_bd_item_cls_weixin model = new EVMETOR.ISHOP4.MODEL.t_bd_item_cls_weixin();
            // The update path upper-cases the code and changes only the name stored for that code,
            // because the code comes from the read-back text box.
            model.item_clsno = this.txtClsNO.Text.Trim().ToUpper();
            model.item_clsname = this.txtClsName.Text.Trim();

            if (this.txtClsName.Text.Trim() == "")
            {
                Alert("类别名称不能为空！", this.Page);
                RegisterJs("$('#BigDiv').remove();openDiv('" + this.pnlInsert.ClientID + "');", this.Page);
                return;
            }

            if (_objItemCls.Update(model))
            {
                BindTree(this.hidParentCls.Text.Trim());
                this.gvItemCls.DataTableBing();
            }
        }
        // With "continue adding" ticked, the panel is reopened and cleared for the next class in
        // insert mode; otherwise it is closed.
        if (this.chkInsert.Checked)
        {
            RegisterJs("$('#BigDiv').remove();openDiv('" + this.pnlInsert.ClientID + "');", this.Page);
            lblClsTitle.Text = "类别新增";
            this.hidClsNo.Text = "";
            this.txtClsNO.Text = "";
            this.txtClsName.Text = "";
            this.chkInsert.Checked = true;
            rdbMode.SelectedValue = "0";
        }
        else
        {
            RegisterJs("closeDiv('" + pnlInsert.ClientID + "');", this.Page);
        }

        // When embedded, the page clicks the opener's refresh control. It reads that control's
        // name from Refreshid, via the dialog arguments, and the try/catch keeps the script from
        // failing if the opener is gone.
        if (SIString.TryStr(Request.QueryString["ComPage"]).Trim() == "1")
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOWlist", "<script> try{window.dialogArguments.aspnetForm['" + HttpUtility.JavaScriptStringEncode(Request.QueryString["Refreshid"].ToString()) + "'].click();}catch(e){}</script>", false);
        }
    }

    /// <summary>
    /// Copies the tree's selected value into hidClsNo so that a later save updates that class.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        if (this.TVItemType.SelectedValue != "")
        {
            hidClsNo.Text = this.TVItemType.SelectedValue;
        }
    }

    /// <summary>
    /// Makes the clicked node both the current class filter and the node to reselect, then shows
    /// the grid from its first page.
    /// </summary>
    protected void TVItem_clsno_SelectedNodeChanged(object sender, EventArgs e)
    {
        hidClsNo.Text = "";

        if (this.TVItemType.SelectedNode.ChildNodes != null)
        {
            hidParentCls.Text = this.TVItemType.SelectedNode.Value;
            hidClsNo.Text = this.TVItemType.SelectedNode.Value;
        }
        else if (this.TVItemType.SelectedNode.Parent != null)
        {
            hidParentCls.Text = this.TVItemType.SelectedNode.Parent.Value;
        }
        // Resets to page 0 because the new class may have fewer pages than the old page index.
        this.gvItemCls.CurrentPageIndex = 0;
        this.gvItemCls.DataTableBing();
    }

    /// <summary>
    /// Applies the saved column layout for this menu and operator, fills the grid's paging model
    /// through ClsDataBind and writes the result back to the grid.
    /// </summary>
    protected void gvItemCls_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, this.gvItemCls);
        PagingBase pageModel = ColumnsSetting.GetPagingModel(this.gvItemCls);
        pageModel = ClsDataBind(pageModel);
        ColumnsSetting.SetPagingModel(pageModel, this.gvItemCls);
    }

    /// <summary>
    /// Saves an inline edit straight away; only the price and dish_desc columns are written, and
    /// other columns return without saving.
    /// </summary>
    protected void gvItemCls_CellEdit(object sender, GridViewCellEventArgs e)
    {
        EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin bll = new EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin();
        EVMETOR.ISHOP4.MODEL.t_bd_item_info_weixin model = new EVMETOR.ISHOP4.MODEL.t_bd_item_info_weixin();
        DataRow dr = e.CurrentRow;
        object value = dr[e.ColumnName];
        string oldvalue = string.Empty;
        string colNameLower = e.ColumnName.ToLower();

        if (!CheckCellEdit())
        {
            e.Cancel = true;
            return;
        }

        switch (colNameLower)
        {
            case "price":
                model.item_no = dr["item_no"].ToString();
                // SIString.TryDec converts the edited cell text to a decimal before NewUpdate
                // stores the new price for that item_no.
                model.price = SIString.TryDec(dr["price"].ToString());
                bll.NewUpdate(model);
                break;
            case "dish_desc":
                model.item_no = dr["item_no"].ToString();
                model.dish_desc = dr["dish_desc"].ToString();
                bll.UpdateDesc(model);
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Turns the item_no cell of each data row into a link that opens the picture dialog for that
    /// item.
    /// </summary>
    protected void gvItemCls_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Centres a 700×488 dialog on the screen: with availHeight 1040, iTop = (1040 - 30 -
            // 488) / 2 = 261. The Math.random suffix gives every open a distinct URL so that a
            // cached page is not reused.
            string myjs = "var iWidth=700;" +
                        "var iHeight=488;" +
                        "var iTop = (window.screen.availHeight-30-iHeight)/2;" +
                        "var iLeft = (window.screen.availWidth-10-iWidth)/2;\r\n" +
                        "                        window.showModalDialog('WItemPicInfo.aspx?menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["menuId"].ToString())) + "&item_no=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(((DataRowView)e.Row.DataItem)["item_no"].ToString().Trim())) + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=商品图片; center=yes; scroll=no; resizable=no; status=no');";

            // GetColIndex returns a negative value when the column is hidden by the column
            // settings, and then the cell is left as it is. The cast assumes the column's first
            // control is a HyperLink.
            int index = gvItemCls.GetColIndex("item_no");
            if (index >= 0)
            {
                ((HyperLink)e.Row.Cells[index].Controls[0]).NavigateUrl = "javascript:" + myjs;
                ((HyperLink)e.Row.Cells[index].Controls[0]).Style.Add("text-decoration", "underline");
                ((HyperLink)e.Row.Cells[index].Controls[0]).Attributes.Add("onmouseover", "this.style.color='red';this.style.cursor='pointer'");
                ((HyperLink)e.Row.Cells[index].Controls[0]).Attributes.Add("onmouseout", "this.style.color='black';");
            }

        }
    }

    /// <summary>
    /// Exposed to client script through AjaxPro; it returns the string "1" when the class code
    /// exists and "0" when it does not.
    /// </summary>
    [AjaxPro.AjaxMethodAttribute]
    public string IsHaveItemCls(string strItemCls)
    {
        if (_objItemCls.Exists(strItemCls))
            return "1";
        return "0";
    }
    /// <summary>
    /// 绑定类别树
    /// </summary>
    private void BindTree(string selNode)
    {
        // Builds one root node with an empty value and a single flat level of classes under it,
        // because SelectByParentNo is called without a parent.
        TVItemType.Nodes.Clear();
        DataTable dt = _objItemCls.SelectByParentNo();
        bool hasSel = false;
        if (dt != null)
        {
            TreeNode fnode = new TreeNode("商品类别", "");
            fnode.Expanded = true;
            foreach (DataRow dr in dt.Rows)
            {
                TreeNode myDefaultTreeNode = new TreeNode();
                myDefaultTreeNode.Text = "[" + dr["item_clsno"].ToString().Trim() + "]" + dr["item_clsname"].ToString().Trim();
                myDefaultTreeNode.Value = dr["item_clsno"].ToString().Trim();
                // The class whose code equals selNode is selected; when none matches, the root is
                // selected instead.
                if (dr["item_clsno"].ToString().Trim().Equals(selNode))
                {
                    myDefaultTreeNode.Selected = true;
                    hasSel = true;
                }
                fnode.ChildNodes.Add(myDefaultTreeNode);
                // A class is expanded when its code is a prefix of selNode: with selNode "0102",
                // class "01" is expanded and "02" is collapsed.
                if (selNode.StartsWith(dr["item_clsno"].ToString().Trim()))
                {
                    myDefaultTreeNode.Expanded = true;
                }
                else
                {
                    myDefaultTreeNode.Expanded = false;
                }
            }
            fnode.Selected = hasSel ? false : true;
            TVItemType.Nodes.Add(fnode);
        }
    }
    /// <summary>
    /// 补全子节点
    /// </summary>
    private void AddChilNode(TreeNode fnode, DataTable dt, bool hasSel, string selNode)
    {
        dt = _objItemCls.SelectByParentNo();

        foreach (DataRow childDr in dt.Rows)
        {
            if (fnode.Value.Equals(childDr["item_clsno"].ToString().Trim()))
            {
                TreeNode childNode = new TreeNode();
                childNode.Text = "[" + childDr["item_clsno"].ToString().Trim() + "]" + childDr["item_clsname"].ToString().Trim();
                childNode.Value = childDr["item_clsno"].ToString().Trim();
                if (childDr["item_clsno"].ToString().Trim().Equals(selNode))
                {
                    childNode.Selected = true;
                }

                AddChilNode(childNode, dt, false, selNode);
                fnode.ChildNodes.Add(childNode);
                childNode.Expanded = false;
                if (selNode.Trim() != "" && selNode.StartsWith(childNode.Value.Trim()) && childNode.Value.Trim().Length <= 4 && selNode.Trim().Length == 6)
                {
                    childNode.Expanded = true;
                }
            }
        }
    }

    /// <summary>
    /// Reads the keyword and the current class and fetches one page of items through GetItemByID;
    /// the hint text is treated as no keyword.
    /// </summary>
    public EVMETOR.ISHOP4.MODEL.PagingBase ClsDataBind(PagingBase pageModel)
    {
        string strWhere = this.txtQuery.Text.Trim();
        string strParentCls = this.hidClsNo.Text;
        if (strWhere == "关键字可输入编码、名称进行查询")
        {
            strWhere = "";
        }


        EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin bll = new EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin();
        // strQurey stays empty until the first explicit search sets it to "1"; it travels with the
        // keyword and class to the business layer.
        pageModel = bll.GetItemByID(strWhere, strParentCls, strQurey, pageModel);

        return pageModel;

    }


    public DataTable ClsDataBind()
    {
        DataTable dtResult = null;
        string strWhere = this.txtQuery.Text.Trim();
        if (strWhere == "关键字可输入编码、名称进行查询")
        {
            strWhere = "";
        }
        if (TVItemType.SelectedNode != null)
        {
            TVItemType.SelectedNode.Value.Trim();
        }

        return dtResult;
    }


    /// <summary>
    /// Dispatches a function name that arrives as a postback argument; unknown names are ignored.
    /// </summary>
    public void ExecFunc(string funcName)
    {
        if (funcName == "SelectItems")
        {
            SelectItems();
        }
    }


    /// <summary>
    /// Imports the base items whose numbers are in hidItemNO into the class in hidClsNo and skips
    /// items already in that class. It returns false when nothing is selected, nothing is found or
    /// an add fails.
    /// </summary>
    protected bool SelectItems()
    {

        EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin bll_winfo = new EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin();
        EVMETOR.ISHOP4.MODEL.t_bd_item_info_weixin model_info = new EVMETOR.ISHOP4.MODEL.t_bd_item_info_weixin();

        string strSheet_No = hidItemNO.Text.Trim();
        string[] arrSheet_No = strSheet_No.Split(',');
        List<string> list_sheetNo = new List<string>();
        if (string.IsNullOrEmpty(strSheet_No) || arrSheet_No.Length <= 0)
        {
            return false;
        }
        foreach (string sheet in arrSheet_No)
        {
            // Each number is wrapped in single quotes with inner quotes doubled, so "A'1" becomes
            // "'A''1'", forming an SQL string list.
            list_sheetNo.Add("'" + sheet.Replace("'", "''") + "'");
        }
        DataTable dtSource = bll_winfo.GetItemFromBaseByID(list_sheetNo);

        if (dtSource == null || dtSource.Rows.Count == 0)
        {
            return false;
        }

        try
        {
            // The same model object is reused, and every field is overwritten on each row before
            // Add is called.
            foreach (DataRow row in dtSource.Rows)
            {
                model_info.item_no = row["item_no"].ToString();
                model_info.item_name = row["item_name"].ToString();
                model_info.unit_no = row["unit_no"].ToString();
                // The base item's sale_price becomes the price stored for the item in this module.
                model_info.price = SIString.TryDec(row["sale_price"]);
                model_info.item_clsno = this.hidClsNo.Text;

                // Exists checks the pair of item number and class, so the same item can be added
                // again under a different class.
                if (!bll_winfo.Exists(model_info.item_no, model_info.item_clsno))
                {
                    bll_winfo.Add(model_info);
                }
            }
            this.gvItemCls.DataTableBing();
        }
        catch (Exception)
        {
            Alert("添加失败，请检查是否存在重复货号的商品", this.Page);
            return false;
        }
        return true;
    }

    [AjaxPro.AjaxMethodAttribute]
    public string GetItemInfo(string itemNumber)
    {
        return "";
    }


    protected bool CheckCellEdit()
    {

        return true;
    }

    /// <summary>
    /// Moves the grid one page forward and rebinds.
    /// </summary>
    protected void hidbtnNext_Click(object sender, EventArgs e)
    {
        int pageIndex = this.gvItemCls.CurrentPageIndex + 1;
        index = pageIndex;
        if (index < 0)
        {
            index = 0;
        }
        this.gvItemCls.CurrentPageIndex = index;
        this.gvItemCls.DataTableBing();
    }

    /// <summary>
    /// Moves the grid one page back; clamping at 0 keeps the first page from going to -1.
    /// </summary>
    protected void hidbtnOn_Click(object sender, EventArgs e)
    {
        int pageIndex = this.gvItemCls.CurrentPageIndex - 1;
        index = pageIndex;
        if (index < 0)
        {
            index = 0;
        }
        this.gvItemCls.CurrentPageIndex = index;
        this.gvItemCls.DataTableBing();

    }

    /// <summary>
    /// The query flag is stored in ViewState so it survives postbacks; it reads as an empty string
    /// until a search sets it.
    /// </summary>
    private string strQurey
    {
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    /// <summary>
    /// Holds the last requested page index for the paging buttons.
    /// </summary>
    private int index = 0;

    /// <summary>
    /// Lists the ticked items remotely. It refuses if any of them is already listed, then posts
    /// each item and marks it listed locally.
    /// </summary>
    protected void btnGroup_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(this.hidSheet_No.Text))
        {
            Alert("请先勾选商品！", Page);
            return;
        }
        try
        {

            EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin bllInfo = new EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin();
            string shoppId = bllInfo.GetShopId();
            if (shoppId == "")
            {
                Alert("没有生成过商户ID，请使用微信对接程序生成商户ID后再使用此功能！", Page);
                return;
            }

            shoppId = DESDecrypt(shoppId);

            List<string> objNo = new List<string>();
            string strNo = hidSheet_No.Text;
            foreach (string strStr in strNo.Split(','))
            {
                objNo.Add(strStr.Trim());
            }

            {
                DataTable dtItem = bllInfo.GetWItemByID(objNo);

                {
                    string o = "";
                    foreach (DataRow r in dtItem.Rows)
                    {
                        // stopflag "false" means already listed; a single listed item blocks the
                        // whole batch.
                        if (r["stopflag"].ToString().ToLower() == "false")
                        {
                            o = o + r["item_no"].ToString().Trim() + ",";
                        }
                    }

                    if (!string.IsNullOrEmpty(o))
                    {
                        o = o.Substring(0, o.Length - 1);
                        Alert("商品[" + o + "]已经是上架状态，不允许重复上架！", Page);
                        return;
                    }

                    foreach (DataRow r in dtItem.Rows)
                    {
                        StringBuilder strParam = new StringBuilder();
                        strParam.Append("{");
                        strParam.AppendFormat("\"dish_no\":\"{0}\",", r["item_no"].ToString().Trim());
                        // Name and unit are escaped with JavaScriptStringEncode so that quotes and
                        // backslashes cannot break the hand-built JSON. The item number, class and
                        // price are inserted unescaped.
                        strParam.AppendFormat("\"dish_name\":\"{0}\",", HttpUtility.JavaScriptStringEncode(r["item_name"].ToString().Trim()));
                        strParam.AppendFormat("\"type_no\":\"{0}\",", r["item_clsno"].ToString().Trim());
                        strParam.AppendFormat("\"dish_unit\":\"{0}\",", HttpUtility.JavaScriptStringEncode(r["unit_no"].ToString().Trim()));
                        strParam.AppendFormat("\"dish_spec\":\"{0}\",", "");
                        strParam.AppendFormat("\"dish_price\":\"{0}\",", r["price"].ToString().Trim());
                        strParam.AppendFormat("\"branch_no\":\"{0}\",", "0000");
                        strParam.AppendFormat("\"shopid\":\"{0}\"", shoppId);
                        strParam.Append("}");
                        // Throwing moves to the catch, so the items after a failed post are
                        // skipped. Items already posted keep their updated status because they are
                        // not rolled back.
                        if (GrounDing(strParam.ToString(), shoppId, "0000") == "error")
                        {
                            throw new Exception();
                        }

                        // Status 0 is written after a successful listing, and btnUnder_Click
                        // writes 1 after delisting.
                        bllInfo.UpdateItemStatus(r["item_no"].ToString().Trim(), 0);
                    }

                    Alert("商品上架成功！", Page);
                    this.gvItemCls.DataTableBing();
                }
            }
        }
        catch (Exception)
        {
            Alert("商品上架失败！", Page);
        }
    }
    /// <summary>
    /// Delists the ticked items. Every item must currently be listed, and each is posted to the
    /// remote stopdish operation before its status becomes 1.
    /// </summary>
    protected void btnUnder_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(this.hidSheet_No.Text))
        {
            Alert("请先勾选商品！", Page);
            return;
        }
        try
        {

            EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin bllInfo = new EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin();
            string shoppId = bllInfo.GetShopId();
            if (shoppId == "")
            {
                Alert("没有生成过商户ID，请使用微信对接程序生成商户ID后再使用此功能！", Page);
                return;
            }

            shoppId = DESDecrypt(shoppId);

            List<string> objNo = new List<string>();
            string strNo = hidSheet_No.Text;
            foreach (string strStr in strNo.Split(','))
            {
                objNo.Add(strStr.Trim());
            }

            {
                DataTable dtItem = bllInfo.GetWItemByID(objNo);

                {
                    string o = "";
                    foreach (DataRow r in dtItem.Rows)
                    {
                        // An empty stopflag (never listed) or "true" (already delisted) blocks the
                        // batch; for example, stopflag values ["false", ""] block it because of
                        // the second item.
                        if (string.IsNullOrEmpty(r["stopflag"].ToString()) || r["stopflag"].ToString().ToLower() == "true")
                        {
                            o = o + r["item_no"].ToString().Trim() + ",";
                        }
                    }

                    if (!string.IsNullOrEmpty(o))
                    {
                        o = o.Substring(0, o.Length - 1);
                        Alert("商品[" + o + "]未上架或已经是下架状态，不允许下架！", Page);
                        return;
                    }

                    foreach (DataRow r in dtItem.Rows)
                    {
                        StringBuilder strParam = new StringBuilder();
                        strParam.Append("{");
                        strParam.AppendFormat("\"dish_no\":\"{0}\",", r["item_no"].ToString().Trim());
                        strParam.AppendFormat("\"dish_spec\":\"{0}\",", "");
                        strParam.AppendFormat("\"branch_no\":\"{0}\",", "0000");
                        strParam.AppendFormat("\"shopid\":\"{0}\"", shoppId);
                        strParam.Append("}");
                        if (UnderCarriage(strParam.ToString(), shoppId, "0000") == "error")
                        {
                            throw new Exception();
                        }

                        bllInfo.UpdateItemStatus(r["item_no"].ToString().Trim(), 1);
                    }

                    Alert("商品下架成功！", Page);
                    this.gvItemCls.DataTableBing();
                }
            }
        }
        catch (Exception)
        {
            Alert("商品下架失败！", Page);
        }
    }

    /// <summary>
    /// Pushes every ticked item to the remote side without checking its listing state, marks each
    /// as listed and uploads its pictures. It then pushes all classes, so the remote categories
    /// match the local ones.
    /// </summary>
    protected void btnCom_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(this.hidSheet_No.Text))
        {
            Alert("请先勾选商品！", Page);
            return;
        }
        try
        {

            EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin bllInfo = new EVMETOR.ISHOP4.BLL.t_bd_item_info_weixin();
            EVMETOR.ISHOP4.BLL.t_bd_item_cls_weixin bll_item_cls = new EVMETOR.ISHOP4.BLL.t_bd_item_cls_weixin();
            string shoppId = bllInfo.GetShopId();
            if (shoppId == "")
            {
                Alert("没有生成过商户ID，请使用微信对接程序生成商户ID后再使用此功能！", Page);
                return;
            }

            shoppId = DESDecrypt(shoppId);

            List<string> objNo = new List<string>();
            string strNo = hidSheet_No.Text;
            foreach (string strStr in strNo.Split(','))
            {
                objNo.Add(strStr.Trim());
            }

            {
                DataTable dtItem = bllInfo.GetWItemByID(objNo);



                foreach (DataRow r in dtItem.Rows)
                {
                    StringBuilder strParam = new StringBuilder();
                    strParam.Append("{");
                    strParam.AppendFormat("\"dish_no\":\"{0}\",", r["item_no"].ToString().Trim());
                    strParam.AppendFormat("\"dish_name\":\"{0}\",", HttpUtility.JavaScriptStringEncode(r["item_name"].ToString().Trim()));
                    strParam.AppendFormat("\"type_no\":\"{0}\",", r["item_clsno"].ToString().Trim());
                    strParam.AppendFormat("\"dish_unit\":\"{0}\",", HttpUtility.JavaScriptStringEncode(r["unit_no"].ToString().Trim()));
                    strParam.AppendFormat("\"dish_spec\":\"{0}\",", "");
                    strParam.AppendFormat("\"dish_price\":\"{0}\",", r["price"].ToString().Trim());
                    strParam.AppendFormat("\"branch_no\":\"{0}\",", "0000");
                    strParam.AppendFormat("\"shopid\":\"{0}\"", shoppId);
                    strParam.Append("}");
                    // The same adddish post as in listing; a returned "error" stops the loop
                    // through the catch.
                    if (GrounDing(strParam.ToString(), shoppId, "0000") == "error")
                    {
                        throw new Exception();
                    }

                    bllInfo.UpdateItemStatus(r["item_no"].ToString().Trim(), 0);

                    if (!string.IsNullOrEmpty(r["big_pic"].ToString()))
                    {


                        // Picture paths are stored as site-relative paths, and Server.MapPath
                        // turns them into physical file paths for reading.
                        string path = Server.MapPath(r["big_pic"].ToString().Trim());
                        // The picture key is the item number with a suffix: item "1001" sends the
                        // big picture as "1001b" and the small one as "1001s".
                        Upload(shoppId, "0000", r["item_no"].ToString().Trim() + "b", path);   // 大图

                    }
                    if (!string.IsNullOrEmpty(r["small_pic"].ToString()))
                    {
                        string path = Server.MapPath(r["small_pic"].ToString().Trim());

                        Upload(shoppId, "0000", r["item_no"].ToString().Trim() + "s", path);
                    }
                }

                {

                    // Classes are pushed after the items, and every class is sent, not only the
                    // classes of the ticked items.
                    DataTable dt_item_cls = bll_item_cls.SelectByParentNo();

                    if (dt_item_cls != null && dt_item_cls.Rows.Count > 0)
                    {
                        foreach (DataRow r in dt_item_cls.Rows)
                        {



                            StringBuilder strParam1 = new StringBuilder();
                            strParam1.Append("{");
                            strParam1.AppendFormat("\"type_no\":\"{0}\",", r["item_clsno"].ToString().Trim());
                            strParam1.AppendFormat("\"type_name\":\"{0}\",", r["item_clsname"].ToString().Trim());
                            strParam1.AppendFormat("\"branch_no\":\"{0}\",", "0000");
                            strParam1.AppendFormat("\"shopid\":\"{0}\"", shoppId);
                            strParam1.Append("}");
                            UpLoadItemCls(strParam1.ToString(), shoppId, "0000");

                        }
                    }

                    Alert("商品同步成功！", Page);
                    this.gvItemCls.DataTableBing();
                }
            }
        }
        catch (Exception)
        {
            Alert("商品同步失败！", Page);
        }
    }

  

    //菜单类接口
    //商品上架接口
    public static string GrounDing(string param, string strShopID, string strBranchNo)
    {
        string retMsg = "";

        try
        {
            // The shop id and branch number go in the query string, while the item data travels as
            // a UTF-8 JSON body even though the content type says form-urlencoded.
            string url = string.Format("http://mall.shopcloud.example/SSashx/dataExchange.ashx?operation=adddish&shopid={0}&branchno={1}", strShopID, strBranchNo);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

            req.ContentType = "application/x-www-form-urlencoded";

            req.Method = "POST";

            req.Timeout = 20000;

            string strPost = param;

            byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(strPost);

            // ContentLength must be the byte count of the UTF-8 body, not the character count;
            // Chinese names take three bytes per character.
            req.ContentLength = requestBytes.Length;

            Stream requestStream = req.GetRequestStream();

            requestStream.Write(requestBytes, 0, requestBytes.Length);

            HttpWebResponse myResponse = (HttpWebResponse)req.GetResponse();

            StreamReader reader = new StreamReader(myResponse.GetResponseStream());

            string data = reader.ReadToEnd();

            retMsg = data;
        }
        catch
        {
            retMsg = "error";
        }

        return retMsg;

    }

    //s商品下架接口
    public static string UnderCarriage(string param, string strShopID, string strBranchNo)
    {
        string retMsg = "";

        try
        {
            string url = string.Format("http://mall.shopcloud.example/SSashx/dataExchange.ashx?operation=stopdish&shopid={0}&branchno={1}", strShopID, strBranchNo);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

            req.ContentType = "application/x-www-form-urlencoded";

            req.Method = "POST";

            req.Timeout = 20000;

            string strPost = param;

            byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(strPost);

            req.ContentLength = requestBytes.Length;

            Stream requestStream = req.GetRequestStream();

            requestStream.Write(requestBytes, 0, requestBytes.Length);

            HttpWebResponse myResponse = (HttpWebResponse)req.GetResponse();

            StreamReader reader = new StreamReader(myResponse.GetResponseStream());

            string data = reader.ReadToEnd();

            retMsg = data;
        }
        catch
        {
            retMsg = "error";
        }

        return retMsg;
    }

    
    /// <summary>
    /// Sends the raw bytes of a picture file to the addpic operation for the given item key; a
    /// missing file or a network failure yields "error".
    /// </summary>
    public static string Upload(string shopID, string branchNo, string itemNo, string imageUrl)
    {
        // type=1 and the item key are fixed in the query string, and the request body carries only
        // the file bytes.
        string url = string.Format("http://mall.shopcloud.example/SSashx/dataExchange.ashx?operation=addpic&shopid={0}&branchno={1}&type=1&itemno={2}", shopID, branchNo, itemNo);

        string retMsg = "";

        try
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

            req.ContentType = "application/x-www-form-urlencoded";

            req.Method = "POST";

            req.Timeout = 20000;

            FileStream fs = new FileStream(imageUrl, FileMode.Open, FileAccess.Read);

            // The whole file is read into one buffer sized from its length, so the file must fit
            // in memory and be under 2 GB for Convert.ToInt32.
            byte[] b = new byte[fs.Length];

            fs.Read(b, 0, Convert.ToInt32(fs.Length));

            req.ContentLength = b.Length;

            Stream requestStream = req.GetRequestStream();

            requestStream.Write(b, 0, b.Length);

            HttpWebResponse myResponse = (HttpWebResponse)req.GetResponse();

            StreamReader reader = new StreamReader(myResponse.GetResponseStream());

            string data = reader.ReadToEnd();

            retMsg = data;
        }
        catch
        {
            retMsg = "error";
        }

        return retMsg;
    }


    /// <summary>
    /// Returns "" for a null or empty value without attempting decryption; otherwise decrypts with
    /// the built-in key.
    /// </summary>
    public static string DESDecrypt(string encryptedValue)
    {
        if (string.IsNullOrEmpty(encryptedValue))
            return "";
        return ProCode_Weixin_WItemInfo.DESDecrypt(encryptedValue, "<DES_KEY>");
    }

    /// <summary>
    /// Decrypts a Base64 DES value. The key is padded with "12345678" and cut to 8 characters, and
    /// the IV is cut from a longer padding of the same key. Key "abc" gives "abc12345" for both key
    /// and IV. Any failure, such as bad Base64 or bad padding, returns "".
    /// </summary>
    public static string DESDecrypt(string encryptedValue, string key)
    {
        try
        {
            key = key + "12345678";
            string iv = key + "12345678";

            key = key.Substring(0, 8);
            iv = iv.Substring(0, 8);

            SymmetricAlgorithm algorithm = new DESCryptoServiceProvider();
            algorithm.Key = Encoding.UTF8.GetBytes(key);
            algorithm.IV = Encoding.UTF8.GetBytes(iv);

            ICryptoTransform transform = algorithm.CreateDecryptor();
            byte[] source = Convert.FromBase64String(encryptedValue);
            MemoryStream stream = new MemoryStream();
            CryptoStream stream2 = new CryptoStream(stream, transform, CryptoStreamMode.Write);
            stream2.Write(source, 0, source.Length);
            // FlushFinalBlock processes the last block and removes the padding; without it the
            // final plaintext bytes would be missing from the stream.
            stream2.FlushFinalBlock();
            stream2.Close();
            return Encoding.UTF8.GetString(stream.ToArray());
        }
        catch { }

        return "";
    }

    public static string UrlEncode(string str)
    {
        StringBuilder strBuilder = new StringBuilder();
        byte[] byteArr = System.Text.Encoding.UTF8.GetBytes(str);
        for (int i = 0; i < byteArr.Length; i++)
        {
            strBuilder.Append("%" + Convert.ToString(byteArr[i], 16));
        }
        return strBuilder.ToString();
    }

    //菜单类接口
    //类别上架接口
    public static string UpLoadItemCls(string param, string strShopID, string strBranchNo)
    {
        string retMsg = "";

        try
        {
            string url = string.Format("http://mall.shopcloud.example/SSashx/dataExchange.ashx?operation=adddishtype&shopid={0}&branchno={1}", strShopID, strBranchNo);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

            req.ContentType = "application/x-www-form-urlencoded";

            req.Method = "POST";

            req.Timeout = 20000;

            string strPost = param;

            byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(strPost);

            req.ContentLength = requestBytes.Length;

            Stream requestStream = req.GetRequestStream();

            requestStream.Write(requestBytes, 0, requestBytes.Length);

            HttpWebResponse myResponse = (HttpWebResponse)req.GetResponse();

            StreamReader reader = new StreamReader(myResponse.GetResponseStream());

            string data = reader.ReadToEnd();

            retMsg = data;
        }
        catch
        {
            retMsg = "error";
        }

        return retMsg;

    }

    //菜单类接口
    //类别下架接口
    public static string StopItemCls(string param, string strShopID, string strBranchNo)
    {
        string retMsg = "";

        try
        {
            string url = string.Format("http://mall.shopcloud.example/SSashx/dataExchange.ashx?operation=stopdishtype&shopid={0}&branchno={1}", strShopID, strBranchNo);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);

            req.ContentType = "application/x-www-form-urlencoded";

            req.Method = "POST";

            req.Timeout = 20000;

            string strPost = param;

            byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(strPost);

            req.ContentLength = requestBytes.Length;

            Stream requestStream = req.GetRequestStream();

            requestStream.Write(requestBytes, 0, requestBytes.Length);

            HttpWebResponse myResponse = (HttpWebResponse)req.GetResponse();

            StreamReader reader = new StreamReader(myResponse.GetResponseStream());

            string data = reader.ReadToEnd();

            retMsg = data;
        }
        catch
        {
            retMsg = "error";
        }

        return retMsg;
    }
}
