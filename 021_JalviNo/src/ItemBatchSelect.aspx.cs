/*
 * Runs a batch picker popup: on the first request it copies query-string options into hidden
 * fields and ViewState, sets up the grid's columns and buttons, and binds the grid once.
 * gvItemList_Bind hands off to DataBindGridView, which picks a stock number, runs
 * ItemBatchForWeight with the keyword and paging model, and writes paging back to the grid.
 * gvItemList_OnRowDataBound then gives each row client-side script that highlights it and,
 * depending on the multi-select flag, returnRowData and MasterSel, fills parent-dialog fields or
 * calls a named parent callback and closes the popup. Options survive postbacks only through the
 * hidden fields and ViewState filled in Page_Load's first-request branch.
 */
using System;
using System.Data;
using EVMETOR.Common;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.BLL;

public partial class CommonPage_ItemBatchSelect : BasePage
{
    BDItemClsBll bdItemClsBll = new BDItemClsBll();
    BDItemBrandBll bdItemBrandBll = new BDItemBrandBll();
    BDSupcustInfoBll dbSupcustInfoBll = new BDSupcustInfoBll();
    BDBaseCodeBll bdBaseCodeBll = new BDBaseCodeBll();
    BDItemInfoBll bdItemInfoBll = new BDItemInfoBll();

    /// <summary>
    /// The ViewState-backed properties here are filled once from the query string on the first
    /// request and return "" when the key was never set, so callers can compare or encode them
    /// without null checks.
    /// </summary>
    public string TxtNoValue
    {
        get
        {
            if (ViewState["txtNoValue"] == null)
                return "";
            return ViewState["txtNoValue"].ToString();
        }
    }

    /// <summary>
    /// Client id of the parent-dialog field that the MasterSel "1" and "2" row scripts write the
    /// barcode into.
    /// </summary>
    public string BarcodeTxtIdClient
    {
        get
        {
            if (ViewState["barcodeTxtId"] == null)
                return "";
            return ViewState["barcodeTxtId"].ToString();
        }
    }

    public string ProduceDateTxtIdClient
    {
        get
        {
            if (ViewState["produceDateTxtId"] == null)
                return "";
            return ViewState["produceDateTxtId"].ToString();
        }
    }

    public string ValidDateTxtIdClient
    {
        get
        {
            if (ViewState["validDateTxtId"] == null)
                return "";
            return ViewState["validDateTxtId"].ToString();
        }
    }

    /// <summary>
    /// Values "1" and "2" pick the matching single-select row-script branches in
    /// gvItemList_OnRowDataBound.
    /// </summary>
    public string MasterSel
    {
        get
        {
            if (ViewState["MasterSel"] == null)
                return "";
            return ViewState["MasterSel"].ToString();
        }
    }

    /// <summary>
    /// When non-empty, DataBindGridView uses this instead of GVar.StockNo.
    /// </summary>
    public string BranchNo
    {
        get
        {
            if (ViewState["branchNo"] == null)
                return "";
            return ViewState["branchNo"].ToString();
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the box is silver while it still holds the
        // prompt text and black once the user has typed something else.
        if (txtQuery.Text == "关键字可输入货号、品名、自编码、助记码进行查询")
        {
            txtQuery.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            txtQuery.ForeColor = System.Drawing.Color.Black;
        }

        if (!IsPostBack)
        {
            // Page size comes from the "pop_pagesize_set" system value, which falls back to "12".
            this.gvItemList.PageSize = SIString.TryInt(PubClass.GetSystemValue("pop_pagesize_set", "12"));

            if (!string.IsNullOrEmpty(Request.QueryString["callback"]))
            {
                // Only the text before the first comma is kept as the callback name, e.g.
                // "fnPick,x" gives "fnPick"; Split always returns at least one element.
                string[] temp = Request.QueryString["callback"].Split(',');
                if (temp.Length > 0)
                {
                    this.hidCallback.Value = temp[0];
                }
            }

            if (!string.IsNullOrEmpty(Request.QueryString["callbackArgs"]))
            {
                this.hidCallbackArgs.Value = Request.QueryString["callbackArgs"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["mutilFlag"]))
            {
                this.hidMutilSelectFlag.Value = Request.QueryString["mutilFlag"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["selAllFlag"]))
            {
                this.hidSelectAllFlag.Value = Request.QueryString["selAllFlag"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["showColor"]))
            {
                this.hidShowColorCol.Value = Request.QueryString["showColor"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["returnRowData"]))
            {
                this.hidReturnRowData.Value = Request.QueryString["returnRowData"];
            }

            // ViewState keeps these values across postbacks, because the query string is only read
            // in this first-request branch.
            if (!string.IsNullOrEmpty(Request.QueryString["txtNoValue"]))
            {
                ViewState["txtNoValue"] = Request.QueryString["txtNoValue"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["barcodeTxtId"]))
            {
                ViewState["barcodeTxtId"] = Request.QueryString["barcodeTxtId"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["produceDateTxtId"]))
            {
                ViewState["produceDateTxtId"] = Request.QueryString["produceDateTxtId"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["validDateTxtId"]))
            {
                ViewState["validDateTxtId"] = Request.QueryString["validDateTxtId"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["MasterSel"]))
            {
                ViewState["MasterSel"] = Request.QueryString["MasterSel"];
            }

            if (!string.IsNullOrEmpty(Request.QueryString["branchNo"]))
            {
                ViewState["branchNo"] = Request.QueryString["branchNo"];
            }

            // Single-select mode ("0" or missing) hides the checkbox column 0.
            if (this.hidMutilSelectFlag.Value.Equals("0") || this.hidMutilSelectFlag.Value.Equals(""))
            {
                (this.gvItemList.Columns[0] as EVMETOR.WebControl.IDataField).ColVisible = false;
            }

            // With showColor missing or "0", column 3 is shown; any other value hides column 0
            // whatever the multi-select flag says.
            if (this.hidShowColorCol.Value.Equals("0") || this.hidShowColorCol.Value.Equals(""))
            {
                (this.gvItemList.Columns[3] as EVMETOR.WebControl.IDataField).ColVisible = true;
            }
            else
            {
                (this.gvItemList.Columns[0] as EVMETOR.WebControl.IDataField).ColVisible = false;
            }

            // The select-all button stays visible only when selAllFlag is exactly "1".
            if (!this.hidSelectAllFlag.Value.Equals("1"))
            {
                btnSelectAll.Visible = false;
            }

            // A barcode passed in becomes the initial keyword, so the first bind below is already
            // filtered by it; hidPreItem keeps the same value.
            if (!string.IsNullOrEmpty(Request.QueryString["barcodeTxtValue"]))
            {
                this.txtQuery.Text = Request.QueryString["barcodeTxtValue"].Trim();
                txtQuery.Focus();
                this.hidPreItem.Text = Request.QueryString["barcodeTxtValue"].Trim();
            }
            

            // The grid is bound here only on the first request; later refreshes come from the
            // tree-change and hidden-query handlers.
            gvItemList.DataTableBing();
        }

        // Registered on every request so the header setup script runs again after each postback
        // render.
        RegisterJs2("", "SetHeader('div_RootHeader','gvItemList', 'SheetDetailDiv')", this.Page);
    }

    protected void gvItemList_Bind()
    {
        DataBindGridView();
    }

    public void DataBindGridView()
    {
        // The paging model is read from the grid, passed to the query, and handed back through
        // SetPagingModel, so page index and sort go in and results come out through the same
        // object.
        PagingBase pmDataModel = ColumnsSetting.GetPagingModel(gvItemList);

        string colNO = this.TxtNoValue;

        // The branchNo query value wins over the session stock number.
        string stockNo = string.Empty;
        if (!string.IsNullOrEmpty(this.BranchNo))
        {
            stockNo = this.BranchNo;
        }
        else
        {
            stockNo = GVar.StockNo.Trim();
        }

        bool chSelectFlag=chSelectF.Checked;

        bdItemInfoBll.ItemBatchForWeight(stockNo, chSelectFlag, colNO, this.txtQuery.Text.Trim(),
                    pmDataModel);

        ColumnsSetting.SetPagingModel(pmDataModel, gvItemList);

        // The row count is exposed in a hidden field for client-side script.
        hidRowCount.Value = pmDataModel.RowCount.ToString();
    }

    protected void gvItemList_CellEdit(object sender, EVMETOR.WebControl.GridViewCellEventArgs e)
    {
    }

    protected void TVItemType_SelectedNodeChanged(object sender, EventArgs e)
    {
        // The grid goes back to page 0 so a new filter never leaves it on a page past the end of
        // the smaller result.
        gvItemList.CurrentPageIndex = 0;
        gvItemList.DataTableBing();
    }

    protected void hidQuery_OnClick(object sender, EventArgs e)
    {
        // The prompt text is cleared so it is never sent as a search keyword.
        if (txtQuery.Text == "关键字可输入货号、品名、自编码、助记码进行查询")
        {
            txtQuery.Text = "";
        }

        gvItemList.DataTableBing();
    }

    protected void gvItemList_OnRowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
        {
            // Computed once per row; when it is false, the branches below add no call to the
            // parent callback.
            bool callbackSafe = IsPlainCallback(this.hidCallback.Value, this.hidCallbackArgs.Value);

            string script = string.Empty;

            // Every row's base script marks the clicked row as selected using the grid's
            // selected-row CSS class.
            script = script +
                " yy_SetRowSelectedAttribute('" +
                    this.gvItemList.ClientID + "', '" +
                    this.gvItemList.SelectedRowStyle.CssClass + "',this.id,'" +
                    this.gvItemList.AllowPaging.ToString() +
                "');" +
                "yy_ChangeRowClassName(this.id, '" +
                    this.gvItemList.SelectedRowStyle.CssClass + "', true);";

            if (this.hidShowColorCol.Value.Equals("0") || this.hidShowColorCol.Value.Equals(""))
            {
                // With the color column on, a click also passes cell 3's text and the row index to
                // onRowClicked.
                script += "onRowClicked('" + e.Row.Cells[3].Text + "'," + e.Row.RowIndex + ")";
            }

            if (this.gvItemList.RowClentClick != string.Empty)
            {
                script = script + this.gvItemList.RowClentClick + "(this.id) ";
            }

            // The script is never empty at this point, so every data row gets an onclick; the
            // single-select branches below set onclick again with their own script.
            if (script != "")
            {
                e.Row.Attributes.Add("onclick", script);
            }

            // Single-select branches are tried in order: returnRowData "1", MasterSel "1",
            // MasterSel "2", returnRowData "2", then the default.
            if (this.hidMutilSelectFlag.Value.Equals("0"))
            {
                if (this.hidReturnRowData.Value.Equals("1"))
                {
                    System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                    // Builds a JavaScript object body from every column but item_color_json, each
                    // value JavaScriptStringEncode'd, taking the DtSource row at e.Row.RowIndex,
                    // the row's position in the bound page.
                    for (int i = 0; i < gvItemList.DtSource.Columns.Count; i++)
                    {
                        if (!this.gvItemList.DtSource.Columns[i].ColumnName.Equals("item_color_json"))
                            strBuilder.Append(string.Format("{0}:'{1}',", gvItemList.DtSource.Columns[i].ColumnName, System.Web.HttpUtility.JavaScriptStringEncode(this.gvItemList.DtSource.Rows[e.Row.RowIndex][i].ToString().Trim())));
                    }
                    if (strBuilder.Length > 0)
                    {
                        // Drops the trailing comma, e.g. "item_no:'A1',qty:'3'," becomes
                        // "item_no:'A1',qty:'3'".
                        strBuilder.Remove(strBuilder.Length - 1, 1);
                        // The popup is closed with a function that passes a one-element array
                        // holding this row's object to parent.SetValue.
                        script = script + ";parent.close(function(){parent.SetValue([{" + strBuilder.ToString() + "}])});";
                        e.Row.Attributes.Add("onclick", script);
                    }
                }
                else if (this.MasterSel.Equals("1"))
                {
                    // Writes cell 3 into the barcode field, cell 5 into the produce-date field and
                    // cell 6 into the valid-date field of the parent dialog, calls the callback
                    // with callbackArgs when callbackSafe is true, then closes.
                    e.Row.Attributes.Add("onclick", string.Format("Doc.parentModalDialog().document.getElementById('{0}').value='{1}';Doc.parentModalDialog().document.getElementById('{2}').value='{3}';Doc.parentModalDialog().document.getElementById('{4}').value='{5}';" +
                        (callbackSafe ? "if (typeof Doc.parentModalDialog()." + this.hidCallback.Value + " === 'function') Doc.parentModalDialog()." + this.hidCallback.Value + "(" + this.hidCallbackArgs.Value + ");" : "") + "parent.close();",
                        System.Web.HttpUtility.JavaScriptStringEncode(this.BarcodeTxtIdClient), Utils.Escape(e.Row.Cells[3].Text.Trim()), System.Web.HttpUtility.JavaScriptStringEncode(this.ProduceDateTxtIdClient), Utils.Escape(e.Row.Cells[5].Text.Trim()), System.Web.HttpUtility.JavaScriptStringEncode(this.ValidDateTxtIdClient), Utils.Escape(e.Row.Cells[6].Text.Trim())));
                }
                else if (this.MasterSel.Equals("2"))
                {
                    // Only cell 2 is copied, into the barcode field, before closing.
                    e.Row.Attributes.Add("onclick", string.Format("Doc.parentModalDialog().document.getElementById('{0}').value='{1}';parent.close();",
                        System.Web.HttpUtility.JavaScriptStringEncode(this.BarcodeTxtIdClient), Utils.Escape(e.Row.Cells[2].Text.Trim())));
                }
                else if (this.hidReturnRowData.Value.Equals("2"))
                {
                    System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                    for (int i = 0; i < gvItemList.DtSource.Columns.Count; i++)
                    {
                        if (!this.gvItemList.DtSource.Columns[i].ColumnName.Equals("item_color_json"))
                            strBuilder.Append(string.Format("{0}:'{1}',", gvItemList.DtSource.Columns[i].ColumnName, System.Web.HttpUtility.JavaScriptStringEncode(this.gvItemList.DtSource.Rows[e.Row.RowIndex][i].ToString().Trim())));
                    }
                    if (strBuilder.Length > 0)
                    {
                        strBuilder.Remove(strBuilder.Length - 1, 1);
                        script = script + ";parent.close(function(){parent.SetValue([{" + strBuilder.ToString() + "}])});";
                        e.Row.Attributes.Add("onclick", script);
                    }
                }
                else
                {
                    // The default branch takes cell 3 as returnVal, stores it in hidPreItem,
                    // appends it as the last callback argument, and closes only when the trimmed
                    // value is non-blank; script errors are shown with alert.
                    e.Row.Attributes.Add("onclick", "try{var returnVal='" +
                        Utils.Escape(e.Row.Cells[3].Text.Trim()) + "';" +
                        "document.getElementById('hidPreItem').value=returnVal;" +
                        (callbackSafe ? "if (typeof Doc.parentModalDialog()." + this.hidCallback.Value + " === 'function') Doc.parentModalDialog()." + this.hidCallback.Value + "(" + this.hidCallbackArgs.Value + ",returnVal);" : "") +
                        "if(trim(returnVal)!='')parent.close();" +
                    "}catch(e){alert(e);}");

                }
            }
            else
            {
                // Multi-select rows get this handler under the attribute name ondbclick and return
                // cell 2 instead of cell 3.
                e.Row.Attributes.Add("ondbclick", "try{var returnVal='" +
                    Utils.Escape(e.Row.Cells[2].Text.Trim()) + "';" +
                    (callbackSafe ? "if (typeof Doc.parentModalDialog()." + this.hidCallback.Value + " === 'function') Doc.parentModalDialog()." + this.hidCallback.Value + "(" + this.hidCallbackArgs.Value + ",returnVal);" : "") +
                    "if(trim(returnVal)!='')parent.close();" +
                "}catch(e){alert(e);}");
            }
        }
    }

    public void btnSelectAllEvent(object sender, EventArgs e)
    { }
}
