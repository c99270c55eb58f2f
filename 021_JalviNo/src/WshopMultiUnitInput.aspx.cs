/*
 * Edits one multi-spec group: a header with code id, name and memo, plus a grid of item rows that
 * all carry that group's spec name. The group key is read from the item_no query string on first
 * load and kept in ViewState, so every postback handler works on the same group. setOrderMessage
 * fills the header and the grid's in-memory DtSource. The add, pick, delete-row and cell-edit
 * handlers then change DtSource in memory, and only btnSave_Click writes rows back through the
 * multi-unit BLL. Print builds its data from a fresh SelectList call rather than from the grid.
 */
using Microsoft.Reporting.WebForms;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 功能：多规格商品
/// </summary>
public partial class ProCode_Bas_WshopMultiUnitInput : BasePage 
{
    /// <summary>
    /// Business objects are created per page instance. The base-code one fills the header, the
    /// multi-unit one reads, checks and writes group rows, and the item-info one turns item numbers
    /// into item details.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.BDBaseCodeBll _baseCodeBll = new EVMETOR.ISHOP4.BLL.BDBaseCodeBll();
    private EVMETOR.ISHOP4.BLL.BDItemMultiUnitBll _itemMultiUnitBll = new EVMETOR.ISHOP4.BLL.BDItemMultiUnitBll();
    private EVMETOR.ISHOP4.BLL.BDItemInfoBll _objItemInfoBll = new EVMETOR.ISHOP4.BLL.BDItemInfoBll();
    /// <summary>
    /// Group key kept in ViewState because the query string is only read on first load. When
    /// nothing was stored it returns an empty string, so callers never get null.
    /// </summary>
    private string itemNo
    {
        get { return ViewState["itemNo"] as string ?? string.Empty; }
        set { ViewState["itemNo"] = value; }
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The client-side ColumnSetting() must return true for the postback to run; returning
            // false cancels the click.
            btnSet.Attributes.Add("onclick", "if(!ColumnSetting()) return false;");
            itemNo = SIString.TryStr(Request.QueryString["item_no"]).Trim();
            // A new group (no item_no) gets its empty list too: adding, choosing items and saving work on it.
            setOrderMessage(itemNo);

            // The return target carries the same menuId on to the list page.
            hidReturnUrl.Text = "WshopMultiUnit.aspx?menuId=" + Request.QueryString["menuId"].Trim();
        }

        // Registered on every request, postbacks included, so the client layout call is sent again
        // after each postback.
        RegisterJs2("divHegith", "SetDivHegith(5,'SheetBasic','SheetDetailDiv');", Page);
    }

    /// <summary>
    /// 给表头赋值
    /// </summary>
    /// <param name="strItemNO"></param>
    private void setOrderMessage(string strItemNO)
    {
        // The header comes from the base-code table under code type "GG". When there is no match,
        // the header boxes keep their current text.
        DataTable dt = _baseCodeBll.SelectInfo("GG", strItemNO);
        if (dt.Rows.Count > 0)
        {
            txtCode_id.Text = dt.Rows[0]["code_id"].ToString().Trim();
            txtMemo.Text = dt.Rows[0]["memo"].ToString().Trim();
            txtCode_Name.Text = dt.Rows[0]["code_name"].ToString().Trim();

        }
        // Rows are filtered by the group key and by the logged-in branch.
        DataTable dtMulUnit = _itemMultiUnitBll.SelectList(strItemNO, GVar.LoginBranchNo);
        // An empty result still gets one blank row, so the grid shows a row to type into and every
        // summed column reports zero.
        if (dtMulUnit.Rows.Count < 1)
        {
            dtMulUnit.Rows.Add(dtMulUnit.NewRow());
            foreach (DataControlField column in gvStandard.Columns)
            {
                // Every grid column is cast to IDataField; only columns flagged IsSum get a total.
                IDataField dataColumn = column as IDataField;

                if (dataColumn.IsSum)
                {
                    dataColumn.SumDec = Convert.ToDecimal(0);
                }
            }
        }
        else
        {
            foreach (DataControlField column in gvStandard.Columns)
            {
                IDataField dataColumn = column as IDataField;
                if (dataColumn.IsSum)
                {
                    // Compute sums the named column over all rows. For example, price values 10
                    // and 5.5 give a SumDec of 15.5.
                    dataColumn.SumDec = Convert.ToDecimal(dtMulUnit.Compute("Sum(" + dataColumn.ColName + ")", ""));
                }
            }
        }
        // DtSource is the table every later handler edits; nothing reaches the database until
        // save.
        gvStandard.DtSource = dtMulUnit;
        gvStandard.DataTableBing();
    }
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Goes back to the first page before rebinding. This button's client id is also handed to
        // the column-settings window in btnSet_Click.
        gvStandard.CurrentPageIndex = 0;
        gvStandard.DataTableBing();
    }

    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnLeft_Click(object sender, EventArgs e)
    {
        // Appends a blank row to the in-memory table; the row is only checked on save.
        gvStandard.DtSource.Rows.Add(gvStandard.DtSource.NewRow());
        gvStandard.DataTableBing();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        //必须完成对每行的校验
        List<t_bd_item_multi_unit> items = new List<t_bd_item_multi_unit>();

        if (gvStandard.DtSource.Rows.Count > 0)
        {
            for (int i = 0; i < gvStandard.DtSource.Rows.Count; i++)
            {
                // Rows are checked in order, and the first failing row stops the save with nothing
                // written.
                string strItemNo = gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim();
                string strItemUnit = gvStandard.DtSource.Rows[i]["item_unit"].ToString().Trim();
                // Rows without an item number are skipped whether or not they have a spec name. A
                // row with an item number but no spec name fails the whole save.
                if (string.IsNullOrEmpty(strItemNo) || string.IsNullOrEmpty(strItemUnit))
                {
                    if (!string.IsNullOrEmpty(strItemNo))
                    {
                        Alert("保存失败！请注意货号或者多规格商品名称不能为空！", Page);
                        return;
                    }
                    continue;
                }

                // Single quotes are doubled so the value stays one string literal in the DataTable
                // filter. The row being checked always matches itself, so a count above one means
                // another row has the same spec name. For example, two rows named 'Red' give 2 and
                // stop the save.
                DataRow[] dr = gvStandard.DtSource.Select("item_unit = '" + strItemUnit.Replace("'", "''") + "'");
                if (dr != null && dr.Length > 1)
                {
                    Alert("保存失败！请注意多规格商品名称不能重复！", Page);
                    return;
                }

                // Header values are copied into every row object, so all saved rows share the
                // header's unit id, unit name and memo.
                t_bd_item_multi_unit item = new t_bd_item_multi_unit();
                item.Unit_Id = txtCode_id.Text.Trim();
                item.Unit_Name = txtCode_Name.Text.Trim();
                item.Memo = txtMemo.Text.Trim();
                if (!string.IsNullOrEmpty(strItemNo) && !string.IsNullOrEmpty(strItemUnit))
                {
                    item.Item_No = strItemNo;
                    item.Item_Unit = strItemUnit;
                    items.Add(item);
                }
            }
        }
        // With no complete rows, the group's rows are deleted by the ViewState key. If that delete
        // reports false, control goes on to Insert with the empty list.
        if (items.Count == 0)
        {
            if (_itemMultiUnitBll.Delete(itemNo))
            {
                Alert("保存成功！", Page);
                return;
            }

        }
        // hidIsChange becomes "0" only after a successful insert and "1" after a failed one.
        if (_itemMultiUnitBll.Insert(items))
        {
            hidIsChange.Text = "0";
            Alert("保存成功！", Page);
        }
        else
        {
            hidIsChange.Text = "1";
            Alert("保存失败！", Page);

        }
    }
    //删除选中行


    protected void btnDeleteRow_Click(object sender, EventArgs e)
    {
        // HSelectID carries a 1-based row number from the client, so 3 removes Rows[2]. Values
        // below 1, and numbers past the last row, change nothing.
        int selectrowId = SIString.TryInt(HSelectID.Value);
        if (selectrowId > 0)
        {
            if (gvStandard.DtSource.Rows.Count > (selectrowId - 1))
            {
                gvStandard.DtSource.Rows.RemoveAt(selectrowId - 1);
                gvStandard.DataTableBing();
            }
        }
    }
    protected void btnExecFunc_click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// 带入货号
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSelectAll_click(object sender, EventArgs e)
    {
        // hidItems holds the item numbers picked on the client as a comma-separated list; empty
        // entries left by stray commas are skipped below.
        string handCheckItems = hidItems.Text.Trim();
        string[] handItem = handCheckItems.Split(',');
        if (handItem.Length <= 0)
            return;
        string strNotOk = "";
        // First removes every row with a blank item number. After each removal i is set to -1, so
        // the loop's i++ restarts the scan at 0, because RemoveAt shifts the later indexes.
        for (int i = 0; i < gvStandard.DtSource.Rows.Count; i++)
        {
            if (gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim() == "")
            {
                gvStandard.DtSource.Rows.RemoveAt(i);
                i = -1;
            }
        }
        DataTable dt = gvStandard.DtSource;
        foreach (string checkItemNo in handItem)
        {
            if (!string.IsNullOrEmpty(checkItemNo))
            {
                int check = 0;
                // An item already in the grid is not added a second time.
                for (int i = 0; i < gvStandard.DtSource.Rows.Count; i++)
                {
                    if (checkItemNo == gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim())
                    {
                        check = 1;
                        break;
                    }

                }
                if (check != 1)
                {
                    //增加商品信息
                    DataTable tmpItem = _objItemInfoBll.SelectOrderMessage(checkItemNo);
                    if (tmpItem.Rows.Count > 0)
                    {
                        // Items with a combine_sta other than "0" or empty, and items with a
                        // sale_Flag of "2", are not added. Their numbers are collected
                        // comma-separated in strNotOk, for example "A01,B02".
                        if (tmpItem.Rows[0]["combine_sta"].ToString() != "0" && tmpItem.Rows[0]["combine_sta"].ToString() != "")
                        {
                            strNotOk += strNotOk == "" ? tmpItem.Rows[0]["item_no"].ToString() : "," + tmpItem.Rows[0]["item_no"].ToString();
                            continue;
                        }
                        if (tmpItem.Rows[0]["sale_Flag"].ToString() == "2")
                        {
                            strNotOk += strNotOk == "" ? tmpItem.Rows[0]["item_no"].ToString() : "," + tmpItem.Rows[0]["item_no"].ToString();
                            continue;
                        }
                        // The page is marked as changed as soon as one item is added.
                        hidIsChange.Text = "1";
                        DataRow dr = gvStandard.DtSource.NewRow();
                        // The cost price uses the item's main supplier and the login branch, and
                        // the sale price uses the login branch. Both pass through FormatAmount
                        // before going into the row.
                        string supcust = PubClass.GetItemMainSupcust(tmpItem.Rows[0]["item_no"].ToString().Trim());
                        decimal cost_price = PubClass.GetValidPrice(tmpItem.Rows[0]["item_no"].ToString().Trim(), supcust, GVar.LoginBranchNo);
                        decimal stand_vaule = PubClass.GetSalePrice(tmpItem.Rows[0]["item_no"].ToString().Trim(), GVar.LoginBranchNo);

                        dr["item_no"] = tmpItem.Rows[0]["item_no"].ToString().Trim();
                        // New rows take the header's name box as their item_unit.
                        dr["item_unit"] = txtCode_Name.Text.Trim();
                        dr["item_name"] = tmpItem.Rows[0]["item_name"].ToString().Trim();
                        dr["item_subno"] = tmpItem.Rows[0]["item_subno"].ToString().Trim();
                        dr["unit_no"] = tmpItem.Rows[0]["unit_no"].ToString().Trim();
                        dr["item_size"] = tmpItem.Rows[0]["item_size"].ToString().Trim();
                        dr["price"] = PubClass.FormatAmount(cost_price);
                        dr["sale_price"] = PubClass.FormatAmount(stand_vaule);
                        dt.Rows.Add(dr);
                    }
                }
            }
        }
        // Binds through DataSource and DataBind, using the table the new rows were added to above.
        gvStandard.DataSource = dt;
        this.gvStandard.DataBind();
    }
    /// <summary>
    /// 打印
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Nothing is printed from an empty grid.
        if (this.gvStandard.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }
        //如果是演示版或无锁状态下，则弹提示
        if ((GVar.IsDemo == true || GVar.IsNoneDog == true) && PubClass.GetSystemValue("print_demo_use") != "1")
        {
            ScriptManager.RegisterStartupScript(
                this.Page, this.GetType(), "commprint",
                "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
            return;
        }

        // The report settings go into Session under pintQryData before the report window is
        // opened.
        CommReport commPrintSet = new CommReport();
        string menuId = Request.QueryString["MenuId"].ToString();
        string printFile = "BasicCode";

        ReportParameter rpoperid = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter rptitle = new ReportParameter("print_title", CommonBLL.GetMenuName(menuId).Trim());
        ReportParameter rptSearchTime = new ReportParameter("searchTime", "");
        ReportParameter[] printParam = new ReportParameter[] { rpoperid, rptitle, rptSearchTime };

        PagingBase pageModel = new PagingBase();
        pageModel.GeAllData = true;

        commPrintSet.menuId = menuId;
        commPrintSet.listDf = this.gvStandard.Columns;
        commPrintSet.rptParam = printParam;
        // Report rows come from SelectList for the ViewState group and the login branch; the
        // grid's columns supply the layout.
        commPrintSet.dtdata = _itemMultiUnitBll.SelectList(itemNo,GVar.LoginBranchNo);
        Session["pintQryData"] = commPrintSet;
        // menuId is URL-encoded and then JavaScript-escaped because it sits inside a quoted script
        // string.
        ScriptManager.RegisterStartupScript(
                this.Page, this.Page.GetType(), "onrptprint",
           "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + printFile + "&menuId=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(menuId)) +
           "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');" +
           "var h = screen.availHeight;var w = "
           + "screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param> 
    protected void btnSet_Click(object sender, EventArgs e)
    {
        String menuId = Request.QueryString["menuId"].ToString();
        int moduleType = 1;          //员工模块选择, 传1
        // btnQuery's client id goes to the settings window together with the grid.
        BasePage.OpenColumnsSettingWindow(menuId, moduleType,
            GVar.OperId, this.gvStandard, this.Page, this.btnQuery.ClientID);
    }
    protected void gvStandard_CellEdit(object sender, GridViewCellEventArgs e)
    {
        DataRow dr = e.CurrentRow;

        // This is the value just entered in the edited cell. Any edit marks the page as changed.
        object strColValue = dr[e.ColumnName];
        string colName = e.ColumnName.ToLower();

        hidIsChange.Text = "1";
        switch (colName)
        {
            case "item_no":
                //在No为空时，将此行的各字段为空
                if (strColValue.ToString().Trim().Equals(string.Empty) || strColValue.ToString().Trim() == "")
                {
                    dr["item_no"] = string.Empty;
                    dr["item_name"] = string.Empty;
                    dr["item_subno"] = string.Empty;
                    dr["unit_no"] = string.Empty;
                    dr["item_size"] = string.Empty;
                    dr["item_unit"] = string.Empty;
                    dr["price"] = PubClass.FormatAmount(0m);
                    dr["sale_price"] = PubClass.FormatAmount(0m);
                    break;
                }
                // An item already bound to a multi-unit group in the database is refused, and the
                // edit is cancelled.
                if (_itemMultiUnitBll.ExistsItem(dr["item_no"].ToString().Trim()))
                {
                    Alert("此商品编码已经被其他多规格商品绑定，请重新输入！", this.Page);
                    e.Cancel = true;
                    break;
                }
                //增加判断本页面是否填写跟此行货号一样的商品
                DataRow[] findrows = gvStandard.DtSource.Select(" item_no = '" + dr["item_no"].ToString().Replace("'", "''") + "'");
                if (findrows.Length > 1)
                {
                    Alert("页面已经存在[" + dr["item_no"] + "]商品，请重新输入！", this.Page);
                    e.Cancel = true;
                    break;
                }
                // A known item fills the row from its details unless its sale_Flag is "2", which
                // cancels the edit. Numbers that find no item fall through to FindItemOnCellEdit.
                DataTable dt = _objItemInfoBll.SelectOrderMessage(dr["item_no"].ToString().Trim());
                if (dt.Rows.Count > 0 && dt.Rows != null)
                {
                    DataRow drItem = dt.Rows[0];
                    if (drItem == null)
                        break;
                    if (drItem["sale_Flag"].ToString() == "2")
                    {
                        Alert("该商品已淘汰，禁止发生业务！", this.Page);
                        e.Cancel = true;
                        break;
                    }
                    dr["item_name"] = drItem["item_name"];
                    dr["item_subno"] = drItem["item_subno"];
     
                    dr["unit_no"] = drItem["unit_no"];
                    dr["item_size"] = drItem["item_size"];
                    dr["item_unit"] = txtCode_Name.Text.Trim();
                    dr["price"] = PubClass.FormatAmount(drItem["price"]);
                    dr["sale_price"] = PubClass.FormatAmount(drItem["sale_price"]);
                    break;
                }

                FindItemOnCellEdit(sender, e, strColValue.ToString());
                break;
            case "item_unit":
                string item_unit = dr["item_unit"].ToString().Trim();
                // Length is counted in bytes of the system default encoding. On a double-byte code
                // page, 20 Chinese characters give 40 bytes and pass, while 21 give 42 and cancel
                // the edit.
                if (Encoding.Default.GetBytes(item_unit.ToCharArray()).Length > 40)
                {
                    Alert("多规格商品名称长度不能超过40个字符！（一个汉字等于2个字符）", this.Page);
                    e.Cancel = true;
                }
                break;
        }
    }
    /// <summary>
    /// Handles a typed number that matched no item directly. ItemExist returning 0 shows a
    /// not-found alert. A result of 1 or more opens the column's picker popup with the typed
    /// number, aimed at the cell's text box by client id, and then clears that box. setTimeout with
    /// 0 delays the popup until the current script has finished. The edit is never cancelled here.
    /// </summary>
    public void FindItemOnCellEdit(object sender, GridViewCellEventArgs e, string itemNo)
    {
        SheetManageBLL sheetMgrBll = new SheetManageBLL();
        int exits = sheetMgrBll.ItemExist(itemNo.Trim(), "");

        if (exits == 0)
        {
            Alert("商品[" + itemNo.Trim() + "]不存在！", this.Page);
        }
        else if (exits >= 1)
        {
            // sender must be the GridViewEx, and the edited column must be an EditClickCellField;
            // BtnURL and OpenParam are read from that column.
            EditClickCellField editClickCell = (sender as GridViewEx).Columns[e.ColumnIndex]
                                    as EditClickCellField;

            //用于调用挑选弹窗传值
            TextBox txtSource = (sender as GridViewEx).Rows[e.RowIndex].Cells[e.ColumnIndex].Controls[0] as TextBox;

            RegisterJs2("OpenPreQty", "setTimeout(function(){PopWindow('" + editClickCell.BtnURL + "&item_no="
            + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(itemNo.Trim())) + "&freQty=1','" + editClickCell.OpenParam + "','" + txtSource.ClientID + "')},0);", this.Page);

            txtSource.Text = string.Empty;
        }
        e.Cancel = false;
    }

    protected void ctl00_btnGoServer_click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// gvStandard的自定义绑定
    /// </summary>
    protected void gvStandard_Bind()
    {
        //使表格显示保存的设置
        ColumnsSetting.GetSettings(Request.QueryString["menuId"].ToString(), 1, GVar.OperId, gvStandard);

        // Runs after the saved settings for this menu and operator have been applied to the grid.
        ColumnsSetting.SetGeneralColunms(gvStandard);
    }
    protected void gvStandard_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }
}
