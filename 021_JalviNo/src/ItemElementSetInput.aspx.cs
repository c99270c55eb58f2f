/*
 * Edits the list of component items that make up one composite item. On first load it reads
 * item_no from the query string and fills the read-only header boxes and the gvStandard grid,
 * whose DtSource table stays in memory across postbacks. Rows can be added blank, added in bulk
 * from a comma-separated hidden list, typed in cell by cell, or deleted. Each path checks that a
 * component is an ordinary, still-sold item with no duplicates. Saving rejects components already
 * used elsewhere and then writes the whole table for the header's item number. Printing puts a
 * report object in session for a pop-up report window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.Common;

using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using System.Text;

public class ProCode_Bas_ItemElementSetInput : BasePage
{
    protected HtmlHead Head1;
    protected HtmlForm fmSheetMaster;
    protected ScriptManager ScriptManager2;
    protected UpdatePanel UpdatePanel2;
    protected HtmlButton btnSave;
    protected HtmlButton btnItems;
    protected HtmlButton btnPrint;
    protected HtmlButton btnSet;
    protected HtmlButton btnReturn;
    protected HtmlButton btnQuery;
    protected Button ctl00_btnGoServer;
    protected TextBox hidReturnUrl;
    protected TextBox hidNewUrl;
    protected TextBox hidTransNO;
    protected TextBox hidSheetNo;
    protected TextBox hidTempSheetNo;
    protected TextBox hidSheetState;
    protected TextBox hidIsChange;
    protected TextBox hidViewtState;
    protected TextBox hidItems;
    protected Button btnSelectAll;
    protected TextBox ctl00_hidCurrSelectedRowId;
    protected TextBox PromptApprove;
    protected HtmlInputHidden hidDetailData;
    protected Image Image3;
    protected TextBox txtItemNo;
    protected TextBox txtItemName;
    protected TextBox txtPrice;
    protected TextBox txtItemSize;
    protected TextBox txtItemType;
    protected TextBox txtSalePrice;
    protected TextBox txtUnitNo;
    protected Image Image4;
    protected Button btnLeft;
    protected Button ImgDeleteRow;
    protected GridViewEx gvStandard;
    protected HiddenField HSelectID;

    /// <summary>
    /// The item-info logic serves both header lookups and component lookups, because both go
    /// through its SelectOrderMessage; the element logic reads and writes the component rows.
    /// </summary>
    BDItemInfoBll _objItemInfoBll = new BDItemInfoBll();
    BDItemElementBll _objItemElementBll = new BDItemElementBll();
    t_bd_item_info model = new t_bd_item_info();
    SIFunctions _comFun = new SIFunctions();
    /// <summary>
    /// Locks editing for any branch whose trade_type is not "0", on every request. The item data
    /// loads only on the first request, because later postbacks work on the grid's retained
    /// DtSource.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        BDBranchInfoBll objBILL = new BDBranchInfoBll();
        DataTable dtBranch = objBILL.SelectBranch(GVar.LoginBranchNo);
        // If the branch lookup returns no rows, nothing is disabled.
        if (dtBranch != null && dtBranch.Rows.Count > 0)
        {
            bool isHQ = false;
            if (dtBranch.Rows[0]["trade_type"] != null)
            {
                isHQ = (string)dtBranch.Rows[0]["trade_type"] == "0" ? true : false;
            }
            if (!isHQ)
            {
                this.btnSave.Disabled = true;
                this.btnItems.Disabled = true;

                this.gvStandard.IsEidt = false;
                this.btnLeft.Enabled = false;
                this.ImgDeleteRow.Enabled = false;
            }
        }
        if (!IsPostBack)
        {
            btnSet.Attributes.Add("onclick", "if(!ColumnSetting()) return false;");
            // With no item_no in the query string, the header and grid stay empty.
            itemNo = SIString.TryStr(Request.QueryString["item_no"]).Trim();
            if (!String.IsNullOrEmpty(itemNo))
            {
                setOrderMessage(itemNo);
            }
            // The return link keeps the caller's menuId; a missing menuId throws here because of
            // the Trim call.
            this.hidReturnUrl.Text = "ItemElementSet.aspx?menuId=" + Request.QueryString["menuId"].Trim();
        }
        RegisterJs2("divHegith", "SetDivHegith(5,'SheetBasic','SheetDetailDiv');", this.Page);
    }

    //查询订单信息
    private string itemNo = string.Empty;
    /// <summary>
    /// Fills the header boxes from the first row for the item number, then loads its component rows
    /// into the grid. The header's item-type text is later compared against fixed labels to choose
    /// validation rules, so those labels must match exactly.
    /// </summary>
    private void setOrderMessage(string strItemNO)
    {

        DataTable dtItem = _objItemInfoBll.SelectOrderMessage(strItemNO);
        string isCombine;
        if(dtItem.Rows.Count > 0)
        {
            this.txtItemNo.Text = dtItem.Rows[0]["item_no"].ToString().Trim();
            this.txtUnitNo.Text = dtItem.Rows[0]["unit_no"].ToString().Trim();
            this.txtItemSize.Text = dtItem.Rows[0]["item_size"].ToString().Trim();
            this.txtItemName.Text = dtItem.Rows[0]["item_name"].ToString().Trim();
            isCombine = dtItem.Rows[0]["combine_sta"].ToString().Trim();
            // combine_sta codes 1, 2, 3, 4 and A map to fixed labels; any other value, including
            // "0" or empty, gets the ordinary-item label.
            if (isCombine == "1")
            {
                this.txtItemType.Text = "捆绑商品";
            }else if(isCombine == "2"){
                this.txtItemType.Text = "制单拆分";
            }else if(isCombine == "3"){
                this.txtItemType.Text = "制单组合";
            }else if (isCombine == "4")
            {
                this.txtItemType.Text = "自动转货";
            }else if(isCombine == "A"){
                this.txtItemType.Text = "混售商品";
            }
            else{
                this.txtItemType.Text = "普通商品";
            }
            this.txtPrice.Text = PubClass.FormatAmount(dtItem.Rows[0]["price"].ToString().Trim());
            this.txtSalePrice.Text = PubClass.FormatAmount(dtItem.Rows[0]["sale_price"].ToString().Trim());
        }
        
        DataTable dt = _objItemElementBll.SelectOrderMessage(strItemNO);
        // A composite with no components still gets one blank row, so the editable grid has a line
        // to type into; the bulk-add handler later strips such blank rows.
        if (dt.Rows.Count < 1)
        {
            dt.Rows.Add(dt.NewRow());
        }
        this.gvStandard.DtSource = dt;
        this.gvStandard.DataTableBing();
    }


    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Jumps back to the first page before rebinding, so a shrunken result set never leaves the
        // grid on a page that no longer exists.
        this.gvStandard.CurrentPageIndex = 0;
        this.gvStandard.DataTableBing();
    }

    protected void btnLeft_Click(object sender, EventArgs e)
    {
        // Appends an empty row to the in-memory table; it gets values only through cell editing.
        this.gvStandard.DtSource.Rows.Add(this.gvStandard.DtSource.NewRow());
        this.gvStandard.DataTableBing();
    }

    //保存
    protected void btnSave_Click(object sender, EventArgs e)
    {

        // flag stays true only when every row has a blank item_no, and blank rows are skipped in
        // both checks. For example, a grid holding only the placeholder row cannot be saved.
        bool flag = true;
        StringBuilder sbStandItems = new StringBuilder();
        foreach (DataRow dr in this.gvStandard.DtSource.Rows)
        {
            if (dr["item_no"].ToString().Trim()!="")
            {
                flag = false;
                string itemNO = dr["item_no"].ToString().Trim();
                // A non-empty result that does not contain the current item number means the
                // component belongs to some other composite. A match on the current item number is
                // allowed, so re-saving the same composite is not flagged.
                string str = _objItemElementBll.itemCombExists(itemNO);
                if (str.Length > 0 && !str.Contains(this.txtItemNo.Text.Trim()))
                {
                    sbStandItems.Append(itemNO + ",");
                }
            }
        }
        if (flag)
        {
            Alert("成分商品为空，请输入！", this.Page);
            return;
        }
        if (sbStandItems.Length > 0)
        {
            // All conflicting items are reported together. For example, A1 and B2 build "A1,B2,"
            // and TrimEnd drops the final comma.
            Alert("商品[" + sbStandItems.ToString().TrimEnd(',') + "]已经是成分商品，不允许重复的成分商品被使用，请重新输入！", this.Page);
            return;
        }
        try
        {
            // The whole grid table is passed in one call, blank rows included. Any exception
            // becomes a generic failure alert, and hidIsChange keeps its value.
            _objItemElementBll.UpdateCombItemNo(this.txtItemNo.Text.Trim(), this.gvStandard.DtSource);
        }
        catch (Exception)
        {
            Alert("保存失败！", this.Page);
            return;
        }
        // hidIsChange is cleared only after a successful save, so the unsaved-change marker
        // survives a failed one.
        this.hidIsChange.Text = "0";
        Alert("保存成功！", this.Page);
    }

    protected void btnDeleteRow_Click(object sender, EventArgs e)
    {
        // HSelectID holds a 1-based row position. For example, "3" removes index 2. Zero, negative
        // or past-the-end values leave the table alone.
        int rowId = SIString.TryInt(HSelectID.Value);
        if (rowId > 0 && this.gvStandard.DtSource.Rows.Count > rowId - 1)
        {
            this.gvStandard.DtSource.Rows.RemoveAt(rowId - 1);
            this.gvStandard.DataTableBing();
        }
    }

    protected void btnExecFunc_click(object sender, EventArgs e)
    {

    }

    //提取商品
    protected void btnSelectAll_click(object sender, EventArgs e)
    {
        // hidItems is a comma-separated list of item numbers; empty entries from doubled or
        // trailing commas are skipped below.
        string wfItems = this.hidItems.Text.Trim();
        string[] wfArr = wfItems.Split(',');
        if (wfArr.Length <= 0)
        {
            return;
        }
        string tips = "";
        string stips = "";
        foreach (string wfno in wfArr)
        {
            //判断wfno是否已经存在gv，不存在则添加，存在则跳过
            int isExist = 0;
            if (!string.IsNullOrEmpty(wfno))
            {
                for (int i = 0; i < this.gvStandard.DtSource.Rows.Count; i++)
                {
                    // An item already in the grid is skipped silently and is not added to either
                    // rejection list.
                    if (wfno == this.gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim())
                    {
                        isExist = 1;
                        break;
                    }
                }
                //添加至gv
                if (isExist != 1)
                {
                    DataTable dt = _objItemInfoBll.SelectOrderMessage(wfno);
                    if (dt.Rows.Count > 0)
                    {
                        //捆绑商不允许添加成分商品
                        if (dt.Rows[0]["combine_sta"].ToString() != "0" && dt.Rows[0]["combine_sta"].ToString() != "")
                        {
                            tips += tips == "" ? dt.Rows[0]["item_no"].ToString() : "," + dt.Rows[0]["item_no"].ToString();
                            continue;
                        }
                        // Items with sale_Flag "2" are rejected in the same way and reported in
                        // the same tips list.
                        if (dt.Rows[0]["sale_Flag"].ToString() == "2")
                        {
                            tips += tips == "" ? dt.Rows[0]["item_no"].ToString() : "," + dt.Rows[0]["item_no"].ToString();
                            continue;
                        }
                        // For the auto-transfer type, items whose item_stock is "1" are rejected
                        // and reported in stips instead.
                        if (this.txtItemType.Text.Trim() == "自动转货" && dt.Rows[0]["item_stock"].ToString() == "1")
                        {
                            stips += tips == "" ? dt.Rows[0]["item_no"].ToString() : "," + dt.Rows[0]["item_no"].ToString();
                            continue;
                        }
                        
                        // The change marker is set only when at least one item is actually
                        // appended.
                        this.hidIsChange.Text = "1";
                        DataRow drNew = this.gvStandard.DtSource.NewRow();
                        drNew["item_no"] = dt.Rows[0]["item_no"].ToString().Trim();
                        drNew["item_name"] = dt.Rows[0]["item_name"].ToString().Trim();
                        drNew["item_subno"] = dt.Rows[0]["item_subno"].ToString().Trim();
                        drNew["unit_no"] = dt.Rows[0]["unit_no"].ToString().Trim();
                        drNew["item_size"] = dt.Rows[0]["item_size"].ToString().Trim();
                        this.gvStandard.DtSource.Rows.Add(drNew);
                    }
                }
            }
        }
        //清理没有商品条码的空行
        for (int i = 0; i < this.gvStandard.DtSource.Rows.Count; i++)
        {
            if (this.gvStandard.DtSource.Rows[i]["item_no"].ToString().Trim() == "")
            {
                this.gvStandard.DtSource.Rows.RemoveAt(i);
                i = -1;
            }
        }
        this.gvStandard.DataTableBing();

        // For the auto-transfer type with stock rejections, one combined message covers both lists
        // and the general message below is not shown.
        if (this.txtItemType.Text.Trim() == "自动转货" && stips != "")
        {
            Alert("成分商品只能选择[普通商品]且商品必须为未淘汰的商品且商品必须为不管理库存的商品，" + tips + stips + "已自动移除！", this.Page);
            return;
        }
        //给出提示
        if (tips != "")
        {
            Alert("成分商品只能选择[普通商品]且所选商品必须为未淘汰的商品，" + tips + "已自动移除！", this.Page);
        }
        
    }

    //打印
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Printing needs a loaded header item number; the alert text speaks of sheet state, but
        // only the item number is checked.
        if (string.IsNullOrEmpty(this.txtItemNo.Text.Trim()))
        {
            Alert("单据必须为审核或保存状态才可打印！", this.Page);
            return;
        }

        // Demo or unlocked installs may print only when the print_demo_use system value is "1".
        if (GVar.IsDemo || GVar.IsNoneDog)
        {
            if (PubClass.GetSystemValue("print_demo_use") != "1")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
                return;
            }
        }

        CommReport rpt = new CommReport();
        string MenuId = Request.QueryString["MenuId"].ToString();
        string rptName = "ItemCompose";//要打印的单据对应的模板名称

        Microsoft.Reporting.WebForms.ReportParameter inoper_id = new Microsoft.Reporting.WebForms.ReportParameter("inoper_id", GVar.OperName);
        Microsoft.Reporting.WebForms.ReportParameter print_title = new Microsoft.Reporting.WebForms.ReportParameter("print_title", CommonBLL.GetMenuName(MenuId).Trim());
        
        Microsoft.Reporting.WebForms.ReportParameter char1 = new Microsoft.Reporting.WebForms.ReportParameter("item_no", this.txtItemNo.Text);
        Microsoft.Reporting.WebForms.ReportParameter char2 = new Microsoft.Reporting.WebForms.ReportParameter("item_name", this.txtItemName.Text);
        // An empty price is sent to the report as "0.00"; the other header values go in as
        // displayed.
        Microsoft.Reporting.WebForms.ReportParameter char3 = new Microsoft.Reporting.WebForms.ReportParameter("price", this.txtPrice.Text.Trim() == "" ? "0.00" : this.txtPrice.Text);
        Microsoft.Reporting.WebForms.ReportParameter char4 = new Microsoft.Reporting.WebForms.ReportParameter("item_size", this.txtItemSize.Text);
        Microsoft.Reporting.WebForms.ReportParameter char5 = new Microsoft.Reporting.WebForms.ReportParameter("item_type", this.txtItemType.Text);
        Microsoft.Reporting.WebForms.ReportParameter char6 = new Microsoft.Reporting.WebForms.ReportParameter("sale_price", this.txtSalePrice.Text);
        Microsoft.Reporting.WebForms.ReportParameter char7 = new Microsoft.Reporting.WebForms.ReportParameter("unitno", this.txtUnitNo.Text);

        Microsoft.Reporting.WebForms.ReportParameter[] rptParams = new Microsoft.Reporting.WebForms.ReportParameter[] { inoper_id, print_title, char1, char2, char3, char4,char5,char6,char7  };
        PagingBase page = new PagingBase();
        page.GeAllData = true;
        rpt.menuId = MenuId;
        // The report reuses the grid's current column definitions, but its rows are reloaded from
        // storage for the item number, so unsaved grid edits are not printed.
        rpt.listDf = this.gvStandard.Columns;
        rpt.rptParam = rptParams;
        rpt.dtdata = _objItemElementBll.SelectOrderMessage(this.txtItemNo.Text.Trim());
        // The report window reads its data from this session key, so it must be set before the
        // script that opens the window runs.
        Session["pintQryData"] = rpt;
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>var win=window.open('../../RdlcDoc/ReportShow.aspx?ReportName=" + rptName + "&menuId=" + HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(MenuId)) + "','newwindow','top=0,left=0,menubar=no, scrollbars=no,location=no,resizable=yes');var h = screen.availHeight;var w = screen.availWidth;win.resizeTo(w,h);window.opener=null;window.open('','_self');  </script>", false);
    }

    //设置
    protected void btnSet_Click(object sender, EventArgs e)
    {
        //列设置表准标集合,列设置GridView,显示列宽，并传人计算宽度的GrivdView对象
        string MenuId = Request.QueryString["menuId"].ToString();
        //列设置表准标集合

        int interfaceId = 1;
        string operId = GVar.OperId;
        // Opens the column-settings window for this menu, interface 1 and the current operator,
        // passing btnQuery's client id as the button for it to use.
        OpenColumnsSettingWindow(MenuId, interfaceId, operId, gvStandard, Page, btnQuery.ClientID, null);
    }

    protected void gvStandard_CellEdit(object sender, GridViewCellEventArgs e)
    {
        // The value read from the row for the edited column is what the user entered: a barcode or
        // item number to resolve, or blank.
        DataRow row = e.CurrentRow;
        object oldValue = row[e.ColumnName];
        hidIsChange.Text = "1";
        switch (e.ColumnName.ToLower())
        {
            case "item_no":
                // Clearing the item cell also blanks the four fields copied from it, so no stale
                // name or size stays on an empty row.
                if (oldValue.ToString().Trim().Equals(String.Empty) || oldValue.ToString().Trim() == "")
                {
                    row["item_no"] = String.Empty;
                    row["item_name"] = String.Empty;
                    row["item_subno"] = String.Empty;
                    row["unit_no"] = String.Empty;
                    row["item_size"] = String.Empty;
                }
                else
                {
                    // The entry is first turned into an item number. This reuses the page-level
                    // itemNo field, which afterwards holds the resolved number instead of the
                    // query-string value.
                    itemNo = _objItemInfoBll.GetItemNoByBarcode(oldValue.ToString().Trim());
                    // Single quotes are doubled to keep the DataTable filter valid. A match counts
                    // as a duplicate when more than one row matches, or when the single match is a
                    // row other than the one being edited.
                    DataRow[] drs = this.gvStandard.DtSource.Select(" item_no = '" + itemNo.Trim().Replace("'", "''") + "'");
                    if (drs.Length > 1 || (drs.Length == 1 && drs[0] != row))
                    {
                        Alert("页面已经存在[" + itemNo.Trim()+ "]商品，请重新输入！", this.Page);
                        e.Cancel = true;
                        return;
                    }
                    DataTable dt = _objItemInfoBll.SelectOrderMessage(itemNo.Trim());
                    if (dt.Rows.Count > 0 && dt.Rows != null)
                    {
                        DataRow dr = dt.Rows[0];
                        if (dr != null)
                        {
                            if (dr["combine_sta"].ToString() != "0" && dr["combine_sta"].ToString() != "")
                            {
                                Alert("成分商品只能选择[普通商品]，请重新输入！", this.Page);
                                e.Cancel = true;
                                return;
                            }
                            if (dr["sale_Flag"].ToString() == "2")
                            {
                                Alert("该商品已淘汰，禁止发生业务！", this.Page);
                                e.Cancel = true;
                                return;
                            }
                            // The three mixed-sale checks require item_stock "1", stock_type "B",
                            // and an item_sup_flag other than "C"; each failure cancels the edit
                            // with its own message.
                            if (this.txtItemType.Text.Trim() == "混售商品" && dr["item_stock"].ToString() != "1")
                            {
                                Alert("成分商品必须为管理库存的普通商品！", this.Page);
                                e.Cancel = true;
                                return;
                            }
                            if (this.txtItemType.Text.Trim() == "混售商品" && dr["stock_type"].ToString() != "B")
                            {
                                Alert("成分商品的库管方式必须要标准的普通商品！", this.Page);
                                e.Cancel = true;
                                return;
                            }
                            if (this.txtItemType.Text.Trim() == "混售商品" && dr["item_sup_flag"].ToString().Trim() == "C")
                            {
                                Alert("成分商品的供应商不允许为联营供应商！", this.Page);
                                e.Cancel = true;
                                return;
                            }
                            // Auto-transfer composites need the opposite stock rule from
                            // mixed-sale ones: the component's item_stock must not be "1".
                            if (this.txtItemType.Text.Trim() == "自动转货" && dr["item_stock"].ToString() == "1")
                            {
                                Alert("成分商品必须为不管理库存的普通商品！", this.Page);
                                e.Cancel = true;
                                return;
                            }
                            row["item_no"] = dr["item_no"].ToString().Trim();
                            row["item_name"] = dr["item_name"].ToString().Trim();
                            row["item_subno"] = dr["item_subno"].ToString().Trim();
                            row["unit_no"] = dr["unit_no"].ToString().Trim();
                            row["item_size"] = dr["item_size"].ToString().Trim();
                        }
                    }
                    else
                    {
                        // When the entry does not resolve to a known item, a lookup pop-up is
                        // opened instead. For auto-transfer composites the quantity is preset to
                        // 1.
                        FindItemOnCellEdit(sender, e, oldValue.ToString());
                        if (this.txtItemType.Text.Trim() == "自动转货")
                        {
                            row["item_qty"] = 1;
                        }
                    }
                }
                break;

            case "item_qty":
                break;

        }
    }

    //弹出添加信息页面 ataGridView_CellEdit事件调用
    public void FindItemOnCellEdit(object sender, GridViewCellEventArgs e,string itemNo)
    {
        SheetManageBLL SheetManageBLLObj = new SheetManageBLL();
        int brandCnt = SheetManageBLLObj.ItemExist(itemNo.Trim(), "");
        if (brandCnt == 0)
        {
            Alert("商品[" + itemNo.Trim() + "]不存在！", this.Page);
        }
        else if (brandCnt >= 1)
        {
            EditClickCellField dataField = (((GridViewEx)sender).Columns[e.ColumnIndex]) as EditClickCellField;
            // The edit box is the first control of the edited cell; its client id tells the pop-up
            // which box to fill.
            TextBox editBox = (((GridViewEx)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Controls[0]) as TextBox;
            // setTimeout with 0 lets the pop-up open after the current postback script finishes
            // running; the item number is URL-encoded and then JavaScript-escaped to fit inside
            // the quoted string.
            RegisterJs2("OpenPreQty", "setTimeout(function(){PopWindow('" + dataField.BtnURL + "&item_no=" + HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(itemNo.Trim())) + "&freQty=1','" + dataField.OpenParam + "','" + editBox.ClientID + "')},0);", this.Page);
            editBox.Text = string.Empty;
        }
        e.Cancel = false;
    }

    protected void ctl00_btnGoServer_click(object sender, EventArgs e)
    { }

    /// <summary>
    /// Applies the operator's saved column layout for this menu and interface 1 to the grid, then
    /// the general column setup, before the grid binds.
    /// </summary>
    protected void gvStandard_Bind()
    {
        //GridView设置，要求传入基础的GridView对象，返回用户自定义列设置

        string MenuId = Request.QueryString["menuId"].ToString();
        //列设置表准标集合
        int interfaceId = 1;
        string operId = GVar.OperId;
        ColumnsSetting.GetSettings(MenuId, interfaceId, operId, gvStandard);
        ColumnsSetting.SetGeneralColunms(gvStandard);
    }

    protected void gvStandard_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }
}
