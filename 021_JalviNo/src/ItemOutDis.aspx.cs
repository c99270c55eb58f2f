/*
 * Lists items in one of two states chosen by rdoItemState, filters them by a tree (class, brand,
 * supplier, year or season) and by the filter controls, and lets the operator retire ("out") or
 * recover the checked items, or items read from an uploaded Excel sheet. DataBindGridView copies
 * the current filters into the ViewState-backed Tree* and Grid* properties and queries
 * ItemOutDisDal. btnOut_Click and btnRecover_Click later send those same stored values, so they
 * act on the filters of the last bind, not on whatever is typed now. An import stores its item
 * numbers and an isImport flag in ViewState, and gvOrderList_Bind and both action handlers switch
 * to that list while the flag is set. Export and print rerun DataBindGridView with a fresh paging
 * model, and every retire or recover step is written to the operation log.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using Microsoft.Reporting.WebForms;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.IO;
using SIString = EVMETOR.Common.SIString;


public partial class ProCode_Bas_ItemOutDis : BasePage
{
    /// <summary>
    /// Business objects that supply the rows for the class, supplier, brand and year/season trees;
    /// _sio below runs the grid queries and the retire and recover updates.
    /// </summary>
    BDItemClsBll _objItemClsBll = new BDItemClsBll();
    BDSupcustInfoBll _objSupcustBll = new BDSupcustInfoBll();
    BDItemBrandBll _objItembrandBll = new  BDItemBrandBll();
    BDBaseCodeBll _objBasecode = new BDBaseCodeBll();
    private ItemOutDisDal _sio = new ItemOutDisDal();

    /// <summary>
    /// Operation-log values: trans_no, modify_type and table_name stay fixed, while description and
    /// modify_values are overwritten just before each PubClass.GetOperLog call.
    /// </summary>
    string trans_no = "商品废弃及恢复";
    string description = string.Empty;
    string modify_type = "U";
    string modify_values = string.Empty;
    string table_name = "t_bd_item_info";

    /// <summary>
    /// Holds the import flag for this request only; the lasting value is ViewState["isImport"],
    /// which each handler reads back before it decides which items to act on.
    /// </summary>
    private bool isImport;

    /// <summary>
    /// Tree filters, written only by DataBindGridView and kept in ViewState so the retire and
    /// recover postbacks can send the filters of the last bind; each getter returns null until the
    /// first bind sets it.
    /// </summary>
    private string TreeClsNo
    {
        get { return (string)this.ViewState["TreeClsNo"]; }
        set { this.ViewState["TreeClsNo"] = value; }
    }

    private string TreeBrandNo
    {
        get { return (string)this.ViewState["TreeBrandNo"]; }
        set { this.ViewState["TreeBrandNo"] = value; }
    }

    private string TreeSupNo
    {
        get { return (string)this.ViewState["TreeSupNo"]; }
        set { this.ViewState["TreeSupNo"] = value; }
    }

    private string TreeYearNo
    {
        get { return (string)this.ViewState["TreeYearNo"]; }
        set { this.ViewState["TreeYearNo"] = value; }
    }

    private string TreeSeasonNo
    {
        get { return (string)this.ViewState["TreeSeasonNo"]; }
        set { this.ViewState["TreeSeasonNo"] = value; }
    }

    /// <summary>
    /// Filter-control values, stored in ViewState the same way as the tree filters and read back by
    /// the retire and recover requests.
    /// </summary>
    private string GridClsNo
    {
        get { return (string)this.ViewState["GridClsNo"]; }
        set { this.ViewState["GridClsNo"] = value; }
    }

    private string GridBrandNo
    {
        get { return (string)this.ViewState["GridBrandNo"]; }
        set { this.ViewState["GridBrandNo"] = value; }
    }

    private string GridSupNo
    {
        get { return (string)this.ViewState["GridSupNo"]; }
        set { this.ViewState["GridSupNo"] = value; }
    }

    private string GridItemNo
    {
        get { return (string)this.ViewState["GridItemNo"]; }
        set { this.ViewState["GridItemNo"] = value; }
    }

    private string GridYearNo
    {
        get { return (string)this.ViewState["GridYearNo"]; }
        set { this.ViewState["GridYearNo"] = value; }
    }

    private string GridSeasonNo
    {
        get { return (string)this.ViewState["GridSeasonNo"]; }
        set { this.ViewState["GridSeasonNo"] = value; }
    }

    /// <summary>
    /// Runs on every load, before the postback event handlers, so the buttons match the posted
    /// state: state "0" allows only recover and state "1" allows only retire.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (rdoItemState.SelectedValue.Trim() == "0")
        {
            this.btnOut.Disabled = true;
            this.btnRecover.Disabled = false;
        }
        else if (this.rdoItemState.SelectedValue.Trim() == "1")
        {
            this.btnOut.Disabled = false;
            this.btnRecover.Disabled = true;
        }


        // First request only: the optional year and season tree modes, the extra item-property
        // columns and the class tree are set up once here.
        if (!IsPostBack)
        {
            //年份季节特性是否启用
            if (PubClass.GetSystemValue(SystemKeyConstants.FeatureYearSeason) == "1")
            {
                trYearSeason.Visible = true;
                ddlTreeSelect.Items.Add(new ListItem("年份", "3"));
                ddlTreeSelect.Items.Add(new ListItem("季节", "4"));
            }
            //动态增加商品档案列
            List<BoundFieldEx> itemList = base.GetItemProColumn();
            foreach (BoundFieldEx col in itemList)
            {
                this.gvOrderList.Columns.Add(col);
            }
            BindTree("所有类别");
            this.gvOrderList.ResetEmptyData();
        }
        // Client layout scripts are registered on every load, postbacks included.
        RegisterJs("SetDivHegith(2, '', 'divQuery');SetDivTreeHeightIn5();", this.Page);
        RegisterJs2(string.Empty, "SetHeader('div_RootHeader','ctl00_MPContent_gvOrderList', 'divQuery')", this.Page);

        // The client function checkIsExist runs before the recover postback, and a false result
        // cancels the click.
        this.btnRecover.Attributes.Add("onclick", "if(!checkIsExist())return false;");
        // Greys out the export button when the system setting is "1"; btnExport_Click checks the
        // same setting again on the server.
        if (PubClass.GetSystemValue(SystemKeyConstants.DisabledExport).Equals("1"))
        {
            this.btnExport.Disabled = true;
        }
    }

    /// <summary>
    /// Fires for nodes marked PopulateOnDemand, so children are fetched only when the user expands
    /// a node.
    /// </summary>
    protected void TVItemType_OnTreeNodePopulate(object sender, TreeNodeEventArgs e)
    {
        this.TreeBindChildDataByClass(e.Node);
    }
    /// <summary>
    /// Loads one level of children below tn, only in class mode ("0") and brand mode ("1").
    /// Supplier and year/season nodes are never marked for on-demand loading. The existing children
    /// are cleared first so that repeated population adds no duplicates. A null table leaves the
    /// node empty. A row with has_child "1" becomes a node that loads its own children on a later
    /// expand. Example: Item_clsno "01" with name "Food" gives text "[01]Food" and value "01".
    /// </summary>
    private void TreeBindChildDataByClass(TreeNode tn)
    {
        if (ddlTreeSelect.SelectedValue == "0")
        {
            tn.ChildNodes.Clear();
            DataTable dtchildClass = _objItemClsBll.SelectByParentNo(tn.Value,BasePage.GVar.ItemClsDataGrant);
            if (dtchildClass == null)
            {
                return;
            }
            foreach (DataRow drchildClass in dtchildClass.Rows)
            {
                TreeNode node = new TreeNode();
                node.Text = "[" + drchildClass["Item_clsno"].ToString().Trim() + "]" + drchildClass["Item_clsname"].ToString().Trim();
                node.Value = drchildClass["Item_clsno"].ToString().Trim();
                node.Expanded = false;
                if (drchildClass["has_child"].ToString().Trim() == "1")
                {
                    node.SelectAction = TreeNodeSelectAction.SelectExpand;
                    node.PopulateOnDemand = true;
                }
                tn.ChildNodes.Add(node);
            }
        }
        else if (ddlTreeSelect.SelectedValue == "1")
        {
            tn.ChildNodes.Clear();
            // Brand children are looked up by the expanded node's value as parent, with an empty
            // string as the first argument.
            DataTable dtchildBrand = _objItembrandBll.SelectBrandList("", tn.Value);
            if (dtchildBrand == null)
            {
                return;
            }
            foreach (DataRow drchildBrand in dtchildBrand.Rows)
            {
                TreeNode node = new TreeNode();
                node.Text = "[" + drchildBrand["item_brand"].ToString().Trim() + "]" + drchildBrand["item_brandname"].ToString().Trim();
                node.Value = drchildBrand["item_brand"].ToString().Trim();
                node.Expanded = false;
                if (drchildBrand["has_child"].ToString().Trim() == "1")
                {
                    node.SelectAction = TreeNodeSelectAction.SelectExpand;
                    node.PopulateOnDemand = true;
                }
                tn.ChildNodes.Add(node);
            }
        }
    }


    #region 商品导出

    /// <summary>
    /// 当按钮单击为导入导出时执行
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        // Three guards in order: an empty grid, demo or IsNoneDog mode unless the system value
        // print_demo_use is "1", and export switched off in the system settings.
        if (gvOrderList.RowCount == 0)
        {
            Alert("当前列表无数据，不能导出！", this.Page);
            return;
        }

        if ((GVar.IsDemo || GVar.IsNoneDog) && !(PubClass.GetSystemValue("print_demo_use") == "1"))
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持导出功能！');</script>", false);
            return;
        }

        if (PubClass.GetSystemValue(SystemKeyConstants.DisabledExport).Equals("1"))
        {
            Alert("您的系统暂不支持导出功能！", this.Page);
            return;
        }

        var export = new CommReport();
        PagingBase pageModel = new PagingBase();
        // Needs MenuId in the query string; without it the ToString call throws a
        // NullReferenceException. The menu name found for it becomes the report title.
        string MenuId = Request.QueryString["MenuId"].ToString();
        ReportParameter strloginNo = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter strmenuName = new ReportParameter("print_title", CommonBLL.GetMenuName(MenuId).Trim());
        ReportParameter strtime = new ReportParameter("searchTime", string.Empty);

        var rptParam = new[] { strloginNo, strmenuName, strtime };
        // A new PagingBase with GeAllData set is passed to DataBindGridView instead of the grid's
        // own paging model.
        pageModel.GeAllData = true;

        export.menuId = MenuId;
        //背景GridView的值
        export.listDf = gvOrderList.Columns;
        //打印标题和用户打印
        export.rptParam = rptParam;
        export.dtdata = DataBindGridView(pageModel).ResultDt;

        // The title is the single value of the print_title parameter, which is the trimmed menu
        // name, followed by a timestamp to the second and ".xls".
        string title = export.rptParam[1].Values[0];
        string fileName = title + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".xls";

        //导出前格式化要导出的DataTable
        export.dtdata = this.DataTableFormat(export.dtdata, export.listDf);
        // The server file path and the client path are built from the same file name; the Export
        // script is given the client path.
        string filePath = generateExportDir() + "\\" + fileName;
        string clientFilePath = "ExportFiles/" + fileName;

        ExcelHelper.GenerateExcel(export.dtdata, filePath);

        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptexport", "<script>Export('" + clientFilePath + "');</script>", false);
    }

    /// <summary>
    /// 控制导出列
    /// </summary>
    /// <param name="col"></param>
    /// <returns></returns>
    private bool PriceGrant(DataControlField col)
    {
        // Returns false only when the column's PriceGrant kind is one of the six price kinds and
        // the matching character of GVar.PriceRight is not "1". Positions 0 to 5 map to cost,
        // middle, lower, top, VIP and sale price. Example: PriceRight "101111" hides MiddlePrice
        // columns only. Operator "1001" skips the check. Any other grant kind always passes. The
        // column must implement IDataField, and PriceRight must be long enough for the position
        // being read.
        bool b = true;
        var fields = col as IDataField;
        if (BasePage.GVar.OperId.Trim() != "1001")
        {
            switch (fields.PriceGrant)
            {
                case PriceGrantType.Cost_Price:
                    if (!BasePage.GVar.PriceRight.Substring(0, 1).Equals("1"))
                        b = false;
                    break;
                case PriceGrantType.MiddlePrice:
                    if (!BasePage.GVar.PriceRight.Substring(1, 1).Equals("1"))
                        b = false;
                    break;
                case PriceGrantType.LowerPrice:
                    if (!BasePage.GVar.PriceRight.Substring(2, 1).Equals("1"))
                        b = false;
                    break;
                case PriceGrantType.TopPrice:
                    if (!BasePage.GVar.PriceRight.Substring(3, 1).Equals("1"))
                        b = false;
                    break;
                case PriceGrantType.Vip_Price:
                    if (!BasePage.GVar.PriceRight.Substring(4, 1).Equals("1"))
                        b = false;
                    break;
                case PriceGrantType.Sale_Price:
                    if (!BasePage.GVar.PriceRight.Substring(5, 1).Equals("1"))
                        b = false;
                    break;
            }
        }

        return b;
    }

    /// <summary>
    /// First pass over the grid columns in display order: each bound or link column found in the
    /// table is moved to the next position, renamed to its header text and recorded. It is removed
    /// again when it is hidden or its price is not granted. A template column with ColFlag 1 adds a
    /// "行号" column at its place.
    /// </summary>
    protected override DataTable DataTableFormat(DataTable targetDt, DataControlFieldCollection formatCols)
    {
        List<string> headerText = new List<string>();

        //调整字段位置及名称
        int i = 0;
        foreach (DataControlField col in formatCols)
        {
            BoundFieldEx field = col as BoundFieldEx;
            if (field != null && targetDt.Columns.IndexOf(field.DataField) != -1)
            {
                targetDt.Columns[field.DataField].SetOrdinal(i++);
                targetDt.Columns[field.DataField].ColumnName = field.HeaderText;
                headerText.Add(field.HeaderText);
                if (!field.Visible || !PriceGrant(col))
                {
                    targetDt.Columns.Remove(field.HeaderText);
                    headerText.Remove(field.HeaderText);
                }
            }
            HyperLinkFieldEx linkfield = col as HyperLinkFieldEx;
            if (linkfield != null && targetDt.Columns.IndexOf(linkfield.DataTextField) != -1)
            {
                targetDt.Columns[linkfield.DataTextField].SetOrdinal(i++);
                targetDt.Columns[linkfield.DataTextField].ColumnName = linkfield.HeaderText;
                headerText.Add(linkfield.HeaderText);
                if (!linkfield.Visible || !PriceGrant(col))
                {
                    targetDt.Columns.Remove(linkfield.HeaderText);
                    headerText.Remove(linkfield.HeaderText);
                }
            }
            TemplateFieldEx templeteField = col as TemplateFieldEx;
            if (templeteField != null && templeteField.ColFlag == 1)
            {
                headerText.Add(templeteField.HeaderText);
                DataColumn dtTemp = targetDt.Columns.Add("行号");
                dtTemp.SetOrdinal(i++);
                if (!templeteField.Visible || !PriceGrant(col))
                {
                    targetDt.Columns.Remove(templeteField.ColName);
                    headerText.Remove(templeteField.HeaderText);
                }
            }
        }

        // The columns are copied to an array first, because removing from Columns while
        // enumerating it directly would throw an InvalidOperationException. Any column that no
        // grid header kept, other than "行号", is dropped.
        DataColumn[] tempColumns = new DataColumn[targetDt.Columns.Count];
        targetDt.Columns.CopyTo(tempColumns, 0);
        foreach (DataColumn col in tempColumns)
        {
            if (headerText.IndexOf(col.ColumnName) == -1 && col.ColumnName != "行号")
            {
                targetDt.Columns.Remove(col.ColumnName);
            }
        }
        // Clone copies only the schema, so the new table has no rows and every column's DataType
        // can still be switched to string, which lets formatted text be stored.
        DataTable copyDt = targetDt.Clone();
        copyDt.Clear();
        foreach (DataColumn col in copyDt.Columns)
        {
            col.DataType = typeof(string);
        }
        int index = 1;
        foreach (DataRow row in targetDt.Rows)
        {
            DataRow copyRow = copyDt.NewRow();
            // ItemArray copies values by position, which works because the clone has the same
            // column order. Column 0 then gets a 1-based running number, so the third row gets 3.
            copyRow.ItemArray = row.ItemArray;
            copyRow[0] = index++;//行号

            // Formats a non-empty value only for columns that are still present, have price rights
            // and have a GlobalFormat; the first field kind that matches wins through continue.
            foreach (DataControlField col in formatCols)
            {
                if (!targetDt.Columns.Contains(col.HeaderText))
                {
                    continue;
                }
                BoundFieldEx field = col as BoundFieldEx;
                if (field != null && PriceGrant(col) && field.GlobalFormat != GlobalFormatType.None &&
                    !string.IsNullOrEmpty(row[col.HeaderText].ToString()))
                {
                    copyRow[field.HeaderText] = formatter(row[field.HeaderText].ToString(), field.GlobalFormat, field.GlobalFormatString);
                    continue;
                }
                HyperLinkFieldEx linkeField = col as HyperLinkFieldEx;
                if (linkeField != null && PriceGrant(col) && linkeField.GlobalFormat != GlobalFormatType.None &&
                    !string.IsNullOrEmpty(row[col.HeaderText].ToString()))
                {
                    copyRow[linkeField.HeaderText] = formatter(row[linkeField.HeaderText].ToString(), linkeField.GlobalFormat, linkeField.GlobalFormatString);
                    continue;
                }
                TemplateFieldEx templeteField = col as TemplateFieldEx;
                if (templeteField != null && PriceGrant(col) && templeteField.GlobalFormat != GlobalFormatType.None &&
                    !string.IsNullOrEmpty(row[col.HeaderText].ToString()))
                {
                    copyRow[templeteField.HeaderText] = formatter(row[templeteField.HeaderText].ToString(), templeteField.GlobalFormat, templeteField.GlobalFormatString);
                    continue;
                }
            }
            copyDt.Rows.Add(copyRow);
        }

        // The formatted string copy is returned, and the caller uses it in place of the original
        // table.
        targetDt.AcceptChanges();
        copyDt.AcceptChanges();
        return copyDt;
    }

    /// <summary>
    /// Values of other format types are returned unchanged. Date values are parsed and Qty/Money
    /// values are parsed as decimal, both with the current culture; text that cannot be parsed
    /// throws a FormatException to the caller.
    /// </summary>
    private string formatter(string value, GlobalFormatType type, string formatStr)
    {
        string valueStr = value;
        switch (type)
        {
            case GlobalFormatType.DateFormat1:
                DateTime date1 = DateTime.Parse(value);
                valueStr = date1.ToString(formatStr);
                // In a .NET custom format, "/" is replaced by the culture's date separator, so
                // "yyyy/MM/dd" gives dashes under a culture that uses "-". The Replace turns them
                // back into slashes.
                if (formatStr.Trim() == "yyyy/MM/dd")
                {
                    valueStr = valueStr.Replace("-", "/");
                }
                break;
            case GlobalFormatType.DateFormat2:
                valueStr = DateTime.Parse(value).ToString(formatStr);
                break;
            case GlobalFormatType.QtyFormat1:
            case GlobalFormatType.QtyFormat2:
            case GlobalFormatType.QtyFormat3:
            case GlobalFormatType.MoneyFormat1:
            case GlobalFormatType.MoneyFormat2:
                valueStr = decimal.Parse(value).ToString(formatStr);
                break;
            default:
                break;
        }
        return valueStr;
    }
    #endregion


    #region 商品打印

    /// <summary>
    /// 当按钮单击为打印时执行
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        // Same empty-grid and demo guards as export, but without the export-disabled setting.
        if (gvOrderList.RowCount == 0)
        {
            Alert("当前列表无数据，不能打印！", this.Page);
            return;
        }

        if ((GVar.IsDemo || GVar.IsNoneDog) && !(PubClass.GetSystemValue("print_demo_use") == "1"))
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "commprint", "<script>alert('演示版或无锁状态下,不支持打印功能！');</script>", false);
            return;
        }

        var export = new CommReport();
        string MenuId = Request.QueryString["MenuId"].ToString();
        ReportParameter strloginNo = new ReportParameter("inoper_id", GVar.OperName);
        ReportParameter strmenuName = new ReportParameter("print_title", CommonBLL.GetMenuName(MenuId).Trim());
        ReportParameter strtime = new ReportParameter("searchTime", string.Empty);

        var rptParam = new[] { strloginNo, strmenuName, strtime };

        PagingBase pageModel = new PagingBase();
        pageModel.GeAllData = true;
        export.menuId = MenuId;
        //背景GridView的值
        export.listDf = gvOrderList.Columns;
        //打印标题和用户打印
        export.rptParam = rptParam;
        // Unlike export, the raw query table is kept here, without DataTableFormat.
        export.dtdata = DataBindGridView(pageModel).ResultDt;

        // The report object and a JSON copy of the data go into session state. The client Print
        // script then fetches the JSON through GetPrintObj.
        Session["pintQryData"] = export;
        Session["ProCode_Bas_ItemOutDis.PrintObj"] = export.dtdata.ToJson();
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "onrptprint", "<script>Print()</script>", false);
    }

    /// <summary>
    /// 获取打印数据
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public static Object GetPrintObj()
    {
        // A session-enabled page method; it returns null when no print has been prepared in this
        // session.
        return HttpContext.Current.Session["ProCode_Bas_ItemOutDis.PrintObj"];
    }


    #endregion

    #region 废弃商品恢复

    /// <summary>
    /// 废弃商品时查询恢复的商品是否存在
    /// </summary>
    [System.Web.Services.WebMethod]
    public static string GetRecoverExistData(string selectData)
    {
        // Takes comma-separated "row#itemNo" entries with an optional leading comma and returns
        // the item numbers that GetNoByNos finds, as "[A,B]", or an empty string when it finds
        // none. Example: ",0#A01,3#B02" gives the keys {"A01","B02"}, and if both are found the
        // result is "[A01,B02]". A non-blank entry without '#' throws an IndexOutOfRangeException.
        DataTable dt;
        string resultStr = string.Empty;
        string idStr = string.Empty;

        if (selectData.StartsWith(","))
        {
            selectData = selectData.Substring(1);
        }
        string[] datas = selectData.Split(new char[] { ','});
        foreach (string data in datas)
        {
            if (!string.IsNullOrWhiteSpace(data))
            {
                idStr += data.Split(new char[] { '#' })[1] + "/";
            }
        }
        if (!string.IsNullOrWhiteSpace(idStr))
        {
            BDItemInfoBll _objItemInfo = new BDItemInfoBll();
            dt = _objItemInfo.GetNoByNos(idStr.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                // The first row adds "[" and the last row adds "]" instead of a comma, so a single
                // match gives "[A01]".
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    resultStr += i == 0 ? "[" : "";
                    resultStr += dt.Rows[i]["item_no"].ToString() + (i == dt.Rows.Count - 1 ? "]" : ",");
                }
            }
        }
        return resultStr;
    }
    #endregion

    /// <summary>
    /// 查询
    /// </summary>
    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Leaves import mode so that the next bind uses the filters, and goes back to the first
        // page.
        strQurey = "1";
        isImport = false;
        this.ViewState["isImport"] = isImport;
        gvOrderList.CurrentPageIndex = 0;
        this.gvOrderList.DataTableBing();
    }

    /// <summary>
    /// 列显示设置
    /// </summary>
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // Window type 1 matches the type that gvOrderList_Bind passes to
        // ColumnsSetting.GetSettings.
        string menu_id = Request.QueryString["menuId"].ToString();
        const int windowType = 1;
        OpenColumnsSettingWindow(menu_id, windowType, GVar.OperId, this.gvOrderList, this.Page, this.btnQuery.ClientID,"ItemOutDis");
    }

    /// <summary>
    /// 废弃按钮
    /// </summary>
    protected void btnOut_Click(object sender, EventArgs e)
    {
        // Retires items in batches of itemCount. Only the import path can need more than one
        // batch; otherwise the loop runs once.
        const int itemCount = 186;
        int singlePage = 1;
        int count = 1;
        isImport = false;

        //是否导入商品
        if (this.ViewState["isImport"] != null)
        {
            isImport = (bool)this.ViewState["isImport"];
            if (isImport && this.ViewState["importCardId"] != null)
            {
                lstImportItemNos = this.ViewState["importCardId"] as List<string>;
                if (lstImportItemNos == null)
                {
                    isImport = false;
                }
                else
                {
                    // The multiplication by 1.0 forces floating division, because integer division
                    // would drop the last partial batch. Example: 400 imported numbers give
                    // 400/186 = 2.15, so 3 batches.
                    singlePage = (int)Math.Ceiling(lstImportItemNos.Count * 1.0 / itemCount);
                }
            }
        }

        string idStr = string.Empty;
        if (!isImport)
        {
            // hidChkRow holds the checked rows as comma-separated "rowIndex#itemNo" entries.
            idStr = this.hidChkRow.Text.Trim();
            if (idStr.Length == 0)
            {
                Alert("您没有选择任何需要废弃的商品！", this.Page);
                return;
            }
            if (idStr.IndexOf("on") != -1)
            {
                Alert("请重新选择商品！", this.Page);
                return;
            }
        }
        string idNos = string.Empty;
        int columnNo = gvOrderList.GetColIndex("chkItem");
        string monthStr = txtMonth.Text.Trim();
        string buildDate = txtBuildDate.Text.Trim();
        int month = 0;
        // A month that is blank or not a number becomes 0.
        int.TryParse(monthStr, out month);

        while (true)
        {
            idNos = string.Empty;
            if (isImport)
            {
                if (lstImportItemNos != null && lstImportItemNos.Count > 0)
                {
                    // Batch count covers the indices from (count-1)*186 up to count*186 - 1, so
                    // with 400 items the third batch is 372 to 399.
                    for (int i = (count - 1) * itemCount; i < lstImportItemNos.Count; i++)
                    {
                        if (i >= count * itemCount)
                        {
                            break;
                        }
                        idNos += lstImportItemNos[i] + "/";
                    }
                }
            }
            else
            {
                //判断是否全选，全选则idStr为空
                if (!(gvOrderList.HeaderRow.Cells.Count > 0 && gvOrderList.HeaderRow.Cells[columnNo].Controls.Count > 0
                    && gvOrderList.HeaderRow.Cells[columnNo].Controls[0] is CheckBox
                    && (gvOrderList.HeaderRow.Cells[columnNo].Controls[0] as CheckBox).Checked))
                {
                    if (idStr.StartsWith(","))
                    {
                        idStr = idStr.Substring(1);
                    }
                    string[] chkArr = idStr.Split(new char[] { ',' });
                    string itemNo = string.Empty;
                    for (int i = 0; i < chkArr.Length; i++)
                    {
                        // The part before '#' is a row index on the current grid page. The item
                        // number is read from that row's item_no cell, and "&nbsp;" is how an
                        // empty cell renders.
                        int rowIndex = SIString.TryInt((object)chkArr[i].Split(new char[] { '#' })[0]);
                        int colIndex = this.gvOrderList.GetColIndex("item_no");
                        if (this.gvOrderList.Rows[rowIndex].Cells[colIndex].Text != "&nbsp;" && this.gvOrderList.Rows[rowIndex].Cells[colIndex].Text.Trim() != string.Empty)
                        {
                            itemNo = this.gvOrderList.Rows[rowIndex].Cells[colIndex].Text.Trim();
                            idNos += itemNo + "/";
                        }
                    }
                }
            }
            // The tree and filter values are the ones stored by the last DataBindGridView, not the
            // controls' current contents.
            ItemOutRequest request = new ItemOutRequest();

            request.TreeSupNo = TreeSupNo;
            request.TreeBrand = TreeBrandNo;
            request.TreeClsNo = TreeClsNo;
            request.TreeYearNo = TreeYearNo;
            request.TreeSeasonId = TreeSeasonNo;

            request.GridSupNo = GridSupNo;
            request.GridBrand = GridBrandNo;
            request.GridClsNo = GridClsNo;
            request.GridYearNo = GridYearNo;
            request.GridSeasonId = GridSeasonNo;

            request.Month = month;
            request.BuildDate = buildDate;
            request.GridItemNo = GridItemNo;
            request.ItemNos = idNos;
            string itemsBeforeOut = string.Empty;
            // Item names for the log are fetched only when explicit numbers exist, so a select-all
            // retire logs an empty name list.
            if (!string.IsNullOrEmpty(idNos))
            {
                itemsBeforeOut = new BDItemInfoBll().GetItemNameBatch(idNos);
            }
            // Each batch is a separate OutItem call, so when a later batch fails, the earlier
            // batches have already been applied and logged.
            if (this._sio.OutItem(request))
            {
                description = "商品废弃成功";
                modify_values = "废弃商品：" + itemsBeforeOut;
                PubClass.GetOperLog(trans_no, description,
                                          modify_type, modify_values, table_name, "后台数据库日志");

                // Stops after the last batch; otherwise count moves to the next window of the
                // import list.
                if (count >= singlePage)
                {
                    break;
                }
                count++;
            }
            else
            {
                description = "商品废弃失败";
                modify_values = "废弃商品：" + itemsBeforeOut;
                PubClass.GetOperLog(trans_no, description,
                              modify_type, modify_values, table_name, "后台数据库日志");
                Alert("商品废弃失败！", this.Page);
                // Rebinds the grid and clears the stored selection, on failure as well.
                SetDate();
                return;
            }
        }
        Alert("商品废弃成功！", this.Page);
        SetDate();
    }


    protected void TVItem_clsno_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Resets only the query marker and the page. ViewState["isImport"] is not touched, so an
        // active import list still drives the rebind.
        strQurey = string.Empty;
        gvOrderList.CurrentPageIndex = 0;
        this.gvOrderList.DataTableBing();
    }

    /// <summary>
    /// Builds a root node whose value is empty, which DataBindGridView treats as no tree filter.
    /// Then the children for the chosen mode are added: 0 class, 1 brand, 2 supplier, 3 and 4 code
    /// types "S8" and "S9".
    /// </summary>
    private void BindTree(string ddlValue)
    {
        TVItemType.Nodes.Clear();
        TreeNode TopTree = new TreeNode(ddlValue, string.Empty);
        TopTree.Expanded = true;
        this.TVItemType.Nodes.Add(TopTree);
        if (ddlTreeSelect.SelectedValue == "0")
        {
            BindTreeByClass(TopTree);
        }
        else if (ddlTreeSelect.SelectedValue == "1")
        {
            BindTreeByBrand(TopTree);
        }
        else if (ddlTreeSelect.SelectedValue == "2")
        {
            BindTreeBySupplier(TopTree);
        }
        else if (ddlTreeSelect.SelectedValue == "3")
        {
            BindTreeByYearSeason(TopTree, "S8");
        }
        else if (ddlTreeSelect.SelectedValue == "4")
        {
            BindTreeByYearSeason(TopTree, "S9");
        }
        gvOrderList.CurrentPageIndex = 0;
    }

    #region 年份季节函数
    /// <summary>
    /// Builds a flat list of codes that is never loaded on demand. The node value is code_id, but
    /// DataBindGridView filters on the text after "]", so the code name is what gets queried.
    /// </summary>
    private void BindTreeByYearSeason(TreeNode TopNode, string typeNo)
    {
        DataTable yearSeasonDataTable = this._objBasecode.SelectByTypeNoAndCodeId(typeNo, string.Empty);
        foreach (DataRow yearSeasonRow in yearSeasonDataTable.Rows)
        {
            TreeNode tn1 = new TreeNode();
            tn1.Text = "[" + yearSeasonRow["code_id"].ToString().Trim() + "]" + yearSeasonRow["code_name"].ToString();
            tn1.Value = yearSeasonRow["code_id"].ToString().Trim();
            tn1.Expanded = true;
            TopNode.ChildNodes.Add(tn1);
        }
    }
    #endregion

    #region 供应商类别

    /// <summary>
    /// The supplier list is limited by a SupNo query value only when supitem_ctrl is "1" and the
    /// value is present. Otherwise an empty number is passed.
    /// </summary>
    private void BindTreeBySupplier(TreeNode TopNode)
    {
        string treeSupNo= string.Empty;;
        if (PubClass.GetSystemValue("supitem_ctrl").Trim() == "1"&& !string.IsNullOrEmpty(Request.QueryString["SupNo"]))
        {
            treeSupNo = Request.QueryString["SupNo"].ToString().Trim();    
        }
        
        Dictionary<string, string> param = new Dictionary<string, string>();
        // The data-grant conditions are filled in first, then the operator's branch and role
        // values are added. Dictionary.Add throws an ArgumentException on a key that is already
        // present.
        GetDataGrantConditions(ref param);

        param.Add("LoginBranchNo", GVar.LoginBranchNo);
        param.Add("OperId", GVar.OperId);
        param.Add("IsAreaOper", GVar.IsAreaOper.ToString());
        param.Add("IsBranchLeague", GVar.IsBranchLeague.ToString());
        param.Add("BranchHeader", GVar.BranchHeader);
        param.Add("TradeType", GVar.TradeType);

        DataTable TreeDataTable = _objSupcustBll.SelectSupByBranch(treeSupNo, param);
        foreach (DataRow TreeDataRow in TreeDataTable.Rows)
        {
            TreeNode tn1 = new TreeNode();
            tn1.Text = "[" + TreeDataRow["supcust_no"].ToString().Trim() + "]" + TreeDataRow["sup_name"].ToString();
            tn1.Value = TreeDataRow["supcust_no"].ToString().Trim();
            tn1.Expanded = true;
     
            TopNode.ChildNodes.Add(tn1);
        }
    }
    #endregion

    #region 品牌库
    /// <summary>
    /// 品牌库
    /// </summary>
    /// <param name="TopNode"></param>
    private void BindTreeByBrand(TreeNode TopNode)
    {
        // DataGrantType "0" lists brands by the operator's grants, and any other value lists them
        // by GVar.ItemBrandDataGrant. Top-level brands with has_child "1" load their children on
        // expand.
        DataTable TreeDataTable;
        if (GVar.DataGrantType == "0")
        {
            TreeDataTable = this._objItembrandBll.SelectBrandByOperDataGrant(GVar.OperId, "");
        }
        else
        {
            TreeDataTable = this._objItembrandBll.SelectBrandList(GVar.ItemBrandDataGrant, "");
        }
        foreach (DataRow TreeDataRow in TreeDataTable.Rows)
        {
            TreeNode tn1 = new TreeNode();
            tn1.Text = "[" + TreeDataRow["item_brand"].ToString().Trim() + "]" + TreeDataRow["item_brandname"].ToString();
            tn1.Value = TreeDataRow["item_brand"].ToString().Trim();
            tn1.Expanded = false;
            if (TreeDataRow["has_child"].ToString().Trim() == "1")
            {
                tn1.SelectAction = TreeNodeSelectAction.SelectExpand;
                tn1.PopulateOnDemand = true;
            }
            TopNode.ChildNodes.Add(tn1);
        }
    }
    /// <summary>
    /// Builds the whole brand subtree at once, recursing into every child until a query returns no
    /// rows, with no has_child check.
    /// </summary>
    private void TreeBindChildsDataByBrand(TreeNode tn)
    {
        DataTable dt = _objItembrandBll.SelectBrandList(BasePage.GVar.ItemBrandDataGrant, tn.Value);
        foreach (DataRow drchildClass in dt.Rows)
        {
            TreeNode node1 = new TreeNode();
            node1.Text = "[" + drchildClass["item_brand"].ToString().Trim() + "]" + drchildClass["item_brandname"].ToString().Trim();
            node1.Value = drchildClass["item_brand"].ToString().Trim();
            node1.Expanded = false;
            TreeBindChildsDataByBrand(node1);
            tn.ChildNodes.Add(node1);
        }
    }
    #endregion

    #region 商品类别

    /// <summary>
    /// DataGrantType "1" lists classes by the operator's grants, and any other value lists root
    /// classes under GVar.ItemClsDataGrant. A null table leaves only the root.
    /// </summary>
    private void BindTreeByClass(TreeNode TopNode)
    {
        DataTable TreeDataTable;
        if (BasePage.GVar.DataGrantType == "1")
        {
            TreeDataTable = this._objItemClsBll.SelectClsByOperDataGrant(BasePage.GVar.OperId);
        }
        else
        {
            TreeDataTable = this._objItemClsBll.SelectByParentNo("", BasePage.GVar.ItemClsDataGrant);
        }
        if (TreeDataTable == null)
        {
            return;
        }
        foreach (DataRow TreeDataRow in TreeDataTable.Rows)
        {
            TreeNode tn1 = new TreeNode();
            tn1.Text = "[" + TreeDataRow["Item_clsno"].ToString().Trim() + "]" + TreeDataRow["Item_clsname"].ToString();
            tn1.Value = TreeDataRow["Item_clsno"].ToString().Trim();
            tn1.Expanded = false;
            if (TreeDataRow["has_child"].ToString().Trim() == "1")
            {
                tn1.SelectAction = TreeNodeSelectAction.SelectExpand;
                tn1.PopulateOnDemand = true;
            }
            TopNode.ChildNodes.Add(tn1);
        }
    }
    /// <summary>
    /// Builds the whole class subtree at once by recursion, fetching the children of every node in
    /// turn.
    /// </summary>
    private void TreeBindChildsDataByClass(TreeNode tn)
    {
        DataTable dt = _objItemClsBll.SelectByParentNo(tn.Value, BasePage.GVar.ItemClsDataGrant);
        foreach (DataRow drchildClass in dt.Rows)
        {
            TreeNode node1 = new TreeNode();
            node1.Text = "[" + drchildClass["Item_clsno"].ToString().Trim() + "]" + drchildClass["Item_clsname"].ToString().Trim();
            node1.Value = drchildClass["Item_clsno"].ToString().Trim();
            node1.Expanded = false;
            TreeBindChildsDataByClass(node1);
            tn.ChildNodes.Add(node1);
        }
    }
    #endregion

    #region 重写列绑定方法

    /// <summary>
    /// Loads the saved column settings for this menu, then fills the paging model from either the
    /// import list or the filters.
    /// </summary>
    protected void gvOrderList_Bind()
    {
        ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvOrderList);

        PagingBase pageModel = ColumnsSetting.GetPagingModel(gvOrderList);
        if (ViewState["isImport"] != null && ViewState["importCardId"] != null)
        {
            string itemNos = string.Empty;
            isImport = (bool)ViewState["isImport"];
            lstImportItemNos = ViewState["importCardId"] as List<string>;
            if (lstImportItemNos != null)
            {
                // Builds a quoted list with single quotes doubled. Example: {"A01","B'2"} gives
                // "'A01','B''2'". A null entry passes through as null, and string.Join writes it
                // as an empty string, giving ''.
                itemNos = string.Format("'{0}'", string.Join("','", lstImportItemNos.ConvertAll(no => no == null ? no : no.Replace("'", "''"))));
            }
            if (isImport)
            {
                // The final flag is false for state "1" and true for any other state.
                if (rdoItemState.SelectedValue.Trim() == "1")
                {
                    pageModel = _sio.GetItemsByImportNo(pageModel, itemNos, false);
                }
                else
                {
                    pageModel = _sio.GetItemsByImportNo(pageModel, itemNos, true);
                }
            }
            else
            {
                pageModel = DataBindGridView(pageModel);
            }
            // The first grid column is hidden while imported items are shown and visible
            // otherwise.
            if (gvOrderList.Columns[0] is IDataField)
            {
                (gvOrderList.Columns[0] as IDataField).ColVisible = !isImport;
            }
        }
        else
        {
            pageModel = DataBindGridView(pageModel);
            if (gvOrderList.Columns[0] is IDataField)
            {
                (gvOrderList.Columns[0] as IDataField).ColVisible = true;
            }
        }

        DataTable dt = pageModel.ResultDt;
        // Convert.ToBoolean of a missing ViewState entry is false. The flag set by
        // rdoItemState_SelectedIndexChanged empties exactly one bind with RowCount 0, then resets
        // itself.
        bool isclear = Convert.ToBoolean(this.ViewState["isclear"]);
        if (isclear)
        {
            if (dt != null)
                dt.Clear();
            this.ViewState["isclear"] = false;
            pageModel.RowCount = 0;
        }
        SetPagingModelCheckAll(pageModel, "chkItem");
        ColumnsSetting.SetPagingModel(pageModel, gvOrderList);
    }
    #endregion

    /// <summary>
    /// Clearing hidChkRow after the rebind stops old "row#item" entries from pointing at rows on
    /// the new page.
    /// </summary>
    public void SetDate()
    {
        gvOrderList.DataTableBing();
        hidChkRow.Text = string.Empty;
    }
    /// <summary>
    /// All stored filters are reset first, so a filter cleared in the UI does not survive from an
    /// earlier ViewState. The query results are written into pageModel, because the query methods'
    /// return values are not used.
    /// </summary>
    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        //TreeView条件
        TreeClsNo = string.Empty;
        TreeBrandNo = string.Empty;
        TreeSupNo = string.Empty;
        TreeYearNo = string.Empty;
        TreeSeasonNo = string.Empty;

        //GridView查询条件
        GridClsNo = string.Empty;
        GridBrandNo = string.Empty;
        GridSupNo = string.Empty;
        GridItemNo = string.Empty;
        GridYearNo = string.Empty;
        GridSeasonNo = string.Empty;
        
        if (TVItemType.SelectedNode != null)
        {
            string value = TVItemType.SelectedNode.Value.Trim();
            string text = TVItemType.SelectedNode.Text.Trim();
            // The root node has an empty value, so it sets no filter. For the other nodes the text
            // after "]" is kept. Example: "[01]Spring" gives "Spring", which the year and season
            // modes use in place of the value.
            if (string.IsNullOrEmpty(value))
            {
                text = string.Empty;
            }
            else if (text.IndexOf(']') > -1)
            {
                text = text.Substring(text.IndexOf(']') + 1);
            }

            if (ddlTreeSelect.SelectedValue == "0")
            {
                TreeClsNo = value;
            }
            else if (ddlTreeSelect.SelectedValue == "1")
            {
                TreeBrandNo = value;
            }
            else if (ddlTreeSelect.SelectedValue == "2")
            {
                TreeSupNo = value;
            }
            else if (ddlTreeSelect.SelectedValue == "3")
            {
                TreeYearNo = text;
            }
            else if (ddlTreeSelect.SelectedValue == "4")
            {
                TreeSeasonNo = text;
            }
        }

        if (ucCls.objNo.Text.Trim() != string.Empty)
        {
            GridClsNo = this.ucCls.objNo.Text.Trim();
        }
        if (ucBrand.objNo.Text.Trim() != string.Empty)
        {
            GridBrandNo = this.ucBrand.objNo.Text.Trim();
        }
        if (txtSupNo.objNo.Text.Trim() != string.Empty)
        {
            GridSupNo = this.txtSupNo.objNo.Text.Trim();
        }
        if (txtItemNo.objNo.Text.Trim() != string.Empty)
        {
            GridItemNo = this.txtItemNo.objNo.Text.Trim();
        }
        // Year and season use the selected name when it is filled in, and the number otherwise.
        if (this.ucYear.objNo.Text.Trim() != string.Empty)
        {
            if (string.IsNullOrWhiteSpace(ucYear.objName.Text))
                GridYearNo = this.ucYear.objNo.Text.Trim();
            else
                GridYearNo = this.ucYear.objName.Text.Trim();
        }
        if (this.ucSeason.objNo.Text.Trim() != string.Empty)
        {
            if (string.IsNullOrWhiteSpace(ucSeason.objName.Text))
                GridSeasonNo = this.ucSeason.objNo.Text.Trim();
            else
                GridSeasonNo = this.ucSeason.objName.Text.Trim();
        }
        // State "1" queries with month and build date, state "0" queries by state, and any other
        // value leaves pageModel unchanged.
        if (this.rdoItemState.SelectedValue.Trim() == "1")
        {
            string sMonth = txtMonth.Text.Trim();
            string sBuildDate = txtBuildDate.Text.Trim();
            int month = 0;
            int.TryParse(sMonth, out month);
            this._sio.GetAll(pageModel, TreeSupNo, TreeBrandNo, TreeClsNo, TreeYearNo, TreeSeasonNo, GridSupNo, GridItemNo, GridBrandNo, GridClsNo, GridYearNo, GridSeasonNo, month, sBuildDate);
        }
        else if (this.rdoItemState.SelectedValue.Trim() == "0")
        {
            this._sio.GetItemsByState(pageModel, TreeSupNo, TreeBrandNo, TreeClsNo, TreeYearNo, TreeSeasonNo, GridSupNo, GridItemNo, GridBrandNo, GridClsNo, GridYearNo, GridSeasonNo);
        }
        return pageModel;
    }

    /// <summary>
    /// 废弃商品恢复
    /// </summary>
    protected void btnRecover_Click(object sender, EventArgs e)
    {
        // Mirrors btnOut_Click, with the same batching of 186 per call, but recover reports errors
        // through strErr and sends no month or build date.
        const int itemCount = 186;
        int readCount = 1;
        int count = 1;
        isImport = false;

        //是否导入商品
        if (this.ViewState["isImport"] != null)
        {
            isImport = (bool)this.ViewState["isImport"];
            if (isImport && this.ViewState["importCardId"] != null)
            {
                lstImportItemNos = this.ViewState["importCardId"] as List<string>;
                if (lstImportItemNos == null)
                {
                    isImport = false;
                }
                else
                {
                    readCount = (int)Math.Ceiling(lstImportItemNos.Count * 1.0 / itemCount);
                }
            }
        }


        string strErr = null;
        string idStr = string.Empty;
        if (!isImport)
        {
            idStr = this.hidChkRow.Text.Trim();
            if (idStr.Length == 0)
            {
                Alert("您没有选择任何需要恢复的商品！", this.Page);
                return;
            }
            if (idStr.IndexOf("on") != -1)
            {
                Alert("请重新选择商品！", this.Page);
                return;
            }
        }
        string idNos = string.Empty;
        int columnNo = gvOrderList.GetColIndex("chkItem");
        while (true)
        {
            idNos = string.Empty;
            if (isImport)
            {
                if (lstImportItemNos != null && lstImportItemNos.Count > 0)
                {
                    for (int i = (count - 1) * itemCount; i < lstImportItemNos.Count; i++)
                    {
                        if (i >= count * itemCount)
                        {
                            break;
                        }
                        idNos += lstImportItemNos[i] + "/";
                    }
                }
            }
            else
            {
                //判断是否全选，全选则idStr为空
                if (!(gvOrderList.HeaderRow.Cells.Count > 0 && gvOrderList.HeaderRow.Cells[columnNo].Controls.Count > 0
                  && gvOrderList.HeaderRow.Cells[columnNo].Controls[0] is CheckBox
                  && (gvOrderList.HeaderRow.Cells[columnNo].Controls[0] as CheckBox).Checked))
                {
                    if (idStr.StartsWith(","))
                    {
                        idStr = idStr.Substring(1);
                    }
                    string[] chkArr = idStr.Split(new char[] { ',' });
                    string itemNo = string.Empty;
                    for (int i = 0; i < chkArr.Length; i++)
                    {
                        int rowIndex = SIString.TryInt((object)chkArr[i].Split(new char[] { '#' })[0]);
                        int colIndex = this.gvOrderList.GetColIndex("item_no");
                        // Only "&nbsp;" counts as empty here, and a selection that yields no
                        // numbers is rejected before any call.
                        if (this.gvOrderList.Rows[rowIndex].Cells[colIndex].Text != "&nbsp;")
                        {
                            itemNo = this.gvOrderList.Rows[rowIndex].Cells[colIndex].Text.Trim();
                            idNos += itemNo + "/";
                        }
                    }
                    if (idNos.Length == 0)
                    {
                        Alert("您没有选择任何需要恢复的商品！", this.Page);
                        return;
                    }
                }
            }

            BDItemInfoBll itemDal = new BDItemInfoBll();
            // When explicit numbers exist and itemDal.Exists is true for them, the matching
            // numbers are logged as skipped. Otherwise, as with select-all where idNos is empty,
            // the filter values are logged.
            if (!string.IsNullOrWhiteSpace(idNos) && itemDal.Exists(idNos.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries)))
            {
                DataTable dt = itemDal.GetNoByNos(idNos.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    string strDt = string.Empty;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strDt += dt.Rows[i]["item_no"].ToString() + ",";
                    }
                    description = "商品恢复之前将要跳过的数据";
                    modify_values = "商品恢复时已存在的商品：" + strDt;
                    PubClass.GetOperLog(trans_no, description,
                      modify_type, modify_values, table_name, "后台数据库日志");
                }
            }
            else
            {
                description = "商品恢复之前将要跳过的数据";
                modify_values = "【全选】商品恢复时按如下条件进行了全选：TreeSupNo:" + TreeSupNo + "、TreeBrand:" + TreeBrandNo + "、TreeClsNo:" + TreeClsNo + "、TreeYearNo:" + TreeYearNo + "、TreeSeasonId:" + TreeSeasonNo +
                        "、GridSupNo:" + GridSupNo + "、GridBrand:" + GridBrandNo + "、GridClsNo:" + GridClsNo + "、GridYearNo:" + GridYearNo + "、GridSeasonId:" + GridSeasonNo + "、ItemNos:" + idNos;
                PubClass.GetOperLog(trans_no, description,
                  modify_type, modify_values, table_name, "后台数据库日志");
            }

            ItemOutRequest request = new ItemOutRequest();
            request.TreeSupNo = TreeSupNo;
            request.TreeBrand = TreeBrandNo;
            request.TreeClsNo = TreeClsNo;
            request.TreeYearNo = TreeYearNo;
            request.TreeSeasonId = TreeSeasonNo;

            request.GridSupNo = GridSupNo;
            request.GridBrand = GridBrandNo;
            request.GridClsNo = GridClsNo;
            request.GridYearNo = GridYearNo;
            request.GridSeasonId = GridSeasonNo;

            request.ItemNos = idNos;
            request.GridItemNo =GridItemNo;
            // ItemRecover returns error text through strErr, and that text is put into the log
            // entry and the alert on failure.
            if (this._sio.ItemRecover(request, ref strErr))
            {
                description = "商品恢复成功";
                modify_values = "恢复商品：" + idNos;
                PubClass.GetOperLog(trans_no, description,
                                          modify_type, modify_values, table_name, "后台数据库日志");

                // Same end condition as retire: stop when count reaches the number of batches.
                if (count >= readCount)
                {
                    break;
                }
                count++;
            }
            else
            {
                description = string.Format("商品恢复失败:{0}", !string.IsNullOrWhiteSpace(strErr) ? strErr : "");
                modify_values = "恢复商品：" + idNos;
                PubClass.GetOperLog(trans_no, description,
                              modify_type, modify_values, table_name, "后台数据库日志");
                Alert(description, this.Page);
                SetDate();
                return;
            }
        }
        Alert("商品恢复成功！", this.Page);
        SetDate();

    }

    protected void rdoItemState_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Repeats the button logic from Page_Load, because that ran before this handler. Then it
        // leaves import mode, resets the tree to class mode and clears the next bind.
        if (rdoItemState.SelectedValue.Trim() == "0")
        {
            this.btnOut.Disabled = true;
            this.btnRecover.Disabled = false;
        }
        else if (this.rdoItemState.SelectedValue.Trim() == "1")
        {
            this.btnOut.Disabled = false;
            this.btnRecover.Disabled = true;
        }
        isImport = false;
        this.ViewState["isImport"] = isImport;
        ddlTreeSelect.SelectedIndex = 0;
        BindTree("所有类别");
        gvOrderList.CurrentPageIndex = 0;
        // Makes the rebind after a state switch show an empty list until the user queries again.
        this.ViewState["isclear"] = true;
        this.gvOrderList.DataTableBing();
    }

    /// <summary>
    /// Rebuilds the tree with a root label for the new mode, but does not rebind the grid.
    /// </summary>
    protected void ddlTreeSelect_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlTreeSelect.SelectedValue == "0")
        {
            BindTree("所有类别");
        }
        else if (ddlTreeSelect.SelectedValue == "1")
        {
            BindTree("所有品牌");
        }
        else if (ddlTreeSelect.SelectedValue == "2")
        {
            BindTree("所有供应商");
        }
        else if (ddlTreeSelect.SelectedValue == "3")
        {
            BindTree("所有年份");
        }
        else if (ddlTreeSelect.SelectedValue == "4")
        {
            BindTree("所有季节");
        }
    }


    /// <summary>
    /// 通过导入商品加载
    /// </summary>
    protected void btnImport_Click(object sender, EventArgs e)
    {
        // Only the base name and extension of hideFileName are used; the file content comes from
        // the fileUploadItemNo control.
        string fileName = this.hideFileName.Value.Trim();
        if (string.IsNullOrEmpty(fileName))
        {
            Alert("请先选择要导入的文件，然后再导入!", this.Page);
            return;
        }
        UploadAndImportFileNew(fileName, "fileUploadItemNo");
    }

    private void UploadAndImportFileNew(string fileName, string strUploadType)
    {
        // Saves the upload, reads item numbers from the first cell of each row of the first sheet,
        // stores them as the import list in ViewState, rebinds and deletes the file. Any exception
        // is shown to the user as an alert.
        try
        {
            string serverpath = string.Empty;
            try
            {
                // The upload folder is the third ';'-separated part of the ChartImageHandler app
                // setting with its first four characters dropped. A missing setting, a missing
                // part or a part that is too short is caught and reported.
                string[] syspath = ConfigurationManager.AppSettings["ChartImageHandler"].Split(new char[] { ';' });
                serverpath = Server.MapPath(syspath[2].Substring(4));
            }
            catch
            {
                Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", this.Page);
                return;
            }
            if (!System.IO.Directory.Exists(serverpath))
            {
                System.IO.Directory.CreateDirectory(serverpath);
            }
            string pureFileName = System.IO.Path.GetFileNameWithoutExtension(fileName);
            string fileExt = System.IO.Path.GetExtension(fileName);
            // A timestamp is appended to the name, and a file already at that path is deleted
            // before the new file is saved.
            string saveName = string.Format("{0}{1}{2}", pureFileName, DateTime.Now.ToString("yyyyMMddhhmmss"), fileExt);
            string saveFile = System.IO.Path.Combine(serverpath, saveName);
            if (File.Exists(saveFile))
            {
                File.Delete(saveFile);
            }
            // The extension check ignores case, so ".Xlsx" is accepted.
            if (!fileExt.ToUpper().Equals(".XLS") && !fileExt.ToUpper().Equals(".XLSX"))
            {
                Alert("导入的格式不正确，只能导入xls文件", this.Page);
                return;
            }
            if (strUploadType.Equals("fileUploadItemNo"))
            {
                this.fileUploadItemNo.PostedFile.SaveAs(saveFile);
            }

            string strImportReport = "";

            DataTable dt = new DataTable();

            if (fileExt.ToUpper().Equals(".XLS") || fileExt.ToUpper().Equals(".XLSX"))
            {
                // This table is used only to reject empty files; the numbers themselves are read
                // again with NPOI below.
                dt = ExcelHelper.GetDataTable(saveFile, false, null, false);
                if (dt.Rows.Count == 0)
                {
                    Alert("导入的数据为空，请重新导入！", this.Page);
                    return;
                }
                using (FileStream stream = new FileStream(saveFile, FileMode.Open, FileAccess.Read))
                {
                    IWorkbook book = null;
                    // HSSFWorkbook reads the .xls format and XSSFWorkbook reads .xlsx.
                    if (fileExt.ToUpper().Equals(".XLS"))
                    {
                        book = new HSSFWorkbook(stream);
                    }
                    else if (fileExt.ToUpper().Equals(".XLSX"))
                    {
                        book = new XSSFWorkbook(stream);
                    }

                    if (book != null)
                    {
                        ISheet sheet = book.GetSheetAt(0);
                        // LastRowNum is zero-based, so the cap of 1999 keeps rows 0 to 1999, which
                        // is 2000 rows. Example: a sheet ending at row 4999 has only its first
                        // 2000 rows read.
                        int totalcount = sheet.LastRowNum;
                        if (totalcount > 1999)
                        {
                            totalcount = 1999;
                            strImportReport = "，只处理前2000条数据";
                        }
                        // The first row is read like the others, and rows with no first cell are
                        // skipped.
                        for (int i = sheet.FirstRowNum; i <= totalcount; i++)
                        {
                            IRow row = sheet.GetRow(i);
                            if (row == null || row.GetCell(0) == null)
                            {
                                continue;
                            }
                            string barCode = row.GetCell(0).ToString();
                            // Duplicates are skipped. The list starts empty on each request, so a
                            // new import replaces the previous list instead of adding to it.
                            if (!lstImportItemNos.Contains(barCode))
                            {
                                lstImportItemNos.Add(barCode);
                            }
                        }
                    }
                }
            }

            // Persists the flag and the list, so later binds and the retire and recover handlers
            // use the imported numbers until a query or state switch clears the flag.
            isImport = true;
            this.ViewState["isImport"] = isImport;
            this.ViewState["importCardId"] = lstImportItemNos;
            gvOrderList.DataTableBing();

            if (System.IO.File.Exists(saveFile))
            {
                System.IO.File.Delete(saveFile);
            }
            Alert(string.Format("导入完成{0}，无效的商品号会自动舍弃。", strImportReport), this.Page);
        }
        catch (Exception ex)
        {
            Alert(ex.ToString(), this.Page);
        }
    }


    /// <summary>
    /// Returns an empty string when never set; it is set to "1" by a query and cleared by a tree
    /// selection.
    /// </summary>
    private string strQurey
    {
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    /// <summary>
    /// A new list on every request; handlers reload it from ViewState["importCardId"], and an
    /// import fills it.
    /// </summary>
    private List<string> lstImportItemNos = new List<string>();
}
