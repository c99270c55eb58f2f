/*
 * Handles a sales-target maintenance page: a type tree picks which kind of target (store,
 * category, brand, salesclerk or operator) the grid shows, and buttons open an add or edit dialog,
 * delete the selected target, or bulk-import targets from an Excel sheet. The tree writes its
 * chosen type code into the hidden field Htargettype; paging, adding and importing all read it
 * from there, and the import stamps it onto every row as Plan_type. The hidden fields Hyearmonth,
 * Hcodeid, Htimetype and Hplantype carry the key of the selected grid row and are cleared after
 * each add, edit or delete, so every later action needs a fresh selection. An import is
 * all-or-nothing: each sheet row is validated and resolved first, and rows are written only if
 * none failed.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.ISHOP4.COMMON;
using System.Collections.Generic;
using System.IO;
using EVMETOR.ISHOP4.COMMON.FileUpload;
using JalviNo.CalteNo.Common;

using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using System.Linq;

public partial class ProCode_Rpt_TargetSetting : BasePage
{
    /// <summary>
    /// The tree and grid are built only on the first request; later postbacks keep their state, and
    /// the import controls copy the insert button's disabled state so users who cannot add cannot
    /// import either.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.BindTree("");
            this.BindData();
            this.btnImport.Disabled = this.btnInsert.Disabled;
            this.fileUploadItemNo.Disabled = this.btnInsert.Disabled;
        }
        
        // These scripts are registered on every request, postbacks included, so the grid header
        // and tree height are laid out again after each round trip.
        BasePage.RegisterJs2("", "SetHeader('div_RootHeader','gvMsg', 'SheetDetailDiv')", this.Page);
        this.btnDelete.Attributes["onclick"] = "DeleteValidate();";
        BasePage.RegisterJs2("divHegith", "SetDivTreeHeight();", this.Page);
    }

    /// <summary>
    /// Rebuilds the tree from scratch. Child values 0 to 4 are the same codes that the grid query,
    /// the import checks and the name lookup switch on as Plan_type. The root also has value "0",
    /// so the selection handler tells it apart by its text.
    /// </summary>
    private void BindTree(string selNode)
    {
        TVTargetType.Nodes.Clear();
        TreeNode node1 = new TreeNode("类型", "0");
        node1.Expanded = true;
        TreeNode node2 = new TreeNode();
        node2.Text = "门店";
        node2.Value = "0";
        node2.Selected = true;
        node1.ChildNodes.Add(node2);
        // Category and brand targets appear only for the login branch "0000"; other branches see
        // store, salesclerk and operator only.
        if (GVar.LoginBranchNo == "0000")
        {
            node2 = new TreeNode();
            node2.Text = "类别";
            node2.Value = "1";
            node1.ChildNodes.Add(node2);

            node2 = new TreeNode();
            node2.Text = "品牌";
            node2.Value = "2";
            node1.ChildNodes.Add(node2);
        }

        node2 = new TreeNode();
        node2.Text = "营业员";
        node2.Value = "3";
        node1.ChildNodes.Add(node2);


        node2 = new TreeNode();
        node2.Text = "业务员";
        node2.Value = "4";
        node1.ChildNodes.Add(node2);

        TVTargetType.Nodes.Add(node1);
    }

    private void Buttonbtn(string menu_id)
    {
    }
    private void BindData()
    {
        gvMsg.DataTableBing();
    }

    protected void gvMsg_Bind()
    {
        var m_data_height = 500;//数据表格高度,计算每页显示多少行
        // 500 / 22 is integer division and gives 22, so the grid shows 22 rows per page;
        // Math.Floor has no effect on a value that is already whole.
        double m_height = m_data_height / 22;
        double page_size = Math.Floor(m_height);
        this.gvMsg.PageSize = (int)page_size;

        EVMETOR.ISHOP4.MODEL.PagingBase model = ColumnsSetting.GetPagingModel(gvMsg);
        // The prompt text shown in the empty search box is treated as no keyword, so it is never
        // sent as a filter.
        string keyword = (txtQuery.Text.ToString().Trim() == "关键字可输入编码、名称进行查询") ? "" : txtQuery.Text.ToString().Trim();
        string Type = Htargettype.Value;
        string itcls = string.Empty;
        // An empty or "ALL" category grant leaves itcls empty, which means no category
        // restriction. Any other grant string is passed through as it is.
        if (!string.IsNullOrEmpty(GVar.ItemClsDataGrant.Trim()) && !GVar.ItemClsDataGrant.Trim().ToUpper().Equals("ALL"))
        {
            itcls = GVar.ItemClsDataGrant.Trim();
        }

        string brand = string.Empty;
        if (!string.IsNullOrEmpty(GVar.ItemBrandDataGrant.Trim()) && !GVar.ItemBrandDataGrant.Trim().ToUpper().Equals("ALL"))
        {
            brand = GVar.ItemBrandDataGrant.Trim();
        }
        // The query fills the paging model in place, and the last argument tells it whether the
        // user is at branch "0000". SetPagingModel then copies the results back onto the grid.
        EVMETOR.ISHOP4.BLL.TargetQueryBLL.GetSellAim(model, Type, GetDataGrantBranch(), itcls, brand, keyword, GVar.LoginBranchNo == "0000");
        ColumnsSetting.SetPagingModel(model, gvMsg);
    }

    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // "9" is the marker the tree handler stores when the root "类型" node is chosen; a target
        // cannot be added without a concrete type.
        if (Htargettype.Value == "9")
        {
            BasePage.Alert("请先选择左侧具体类型后再新增！", this.Page);
            return;
        }
        // The Ticks value makes every dialog URL distinct. action=0 marks a new target, and the
        // current selection and type are passed along so the dialog can prefill them.
        string dig = "AddTarget.aspx?t=" + DateTime.Now.Ticks + "&frm_id=" + this.Request["menuId"].Trim() + "&oper_id=" + GVar.OperId + "&action=0&Type=" + this.Hplantype.Value + "&yearmonth=" + this.Hyearmonth.Value + "&codeid=" + this.Hcodeid.Value + "&timetype=" + this.Htimetype.Value + "&plantype=" + this.Hplantype.Value + "&targettype=" + this.Htargettype.Value;
        // The script is encoded for a JavaScript string and opens a modal dialog. Its callback
        // clicks the hidden search button on success, which rebinds the grid through
        // btnSearch_Click.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "add", "var iWidth=350;var iHeight=300;var iTop = (window.screen.availHeight-30-iHeight)/2;\r\n" +
            "              var iLeft = (window.screen.availWidth-10-iWidth)/2; \r\n" +
            "              var val=window.showModalDialog('" + HttpUtility.JavaScriptStringEncode(dig) + "', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=销售目标 - 新增; center=yes; scroll=no; resizable=no; status=no'); var OpenTargetCallback = function(val){if(val){  alert('添加成功'); document.getElementById('"+btnSearch.ClientID+"').click();} };", true);
        // The selection is cleared on the server right after the dialog is scheduled, so Modify or
        // Delete afterwards needs the user to pick a row again.
        Hyearmonth.Value = "";
        Hcodeid.Value = "";
        Hplantype.Value = "";
        Htimetype.Value = "";
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        // All four key parts must be present. Together they identify one target row, and they are
        // filled outside this class when a row is picked.
        if (string.IsNullOrEmpty(Hyearmonth.Value.Trim()) || string.IsNullOrEmpty(Hcodeid.Value.Trim()) || string.IsNullOrEmpty(Htimetype.Value.Trim()) || string.IsNullOrEmpty(Hplantype.Value.Trim()))
        {
            BasePage.Alert("请选择一条数据", this.Page);
            return;
        }
        // action=1 opens the same dialog in edit mode for the selected key.
        string dig = "AddTarget.aspx?t=" + DateTime.Now.Ticks + "&frm_id=" + this.Request["menuId"].Trim() + "&oper_id=" + GVar.OperId + "&action=1&Type=" + this.Hplantype.Value + "&yearmonth=" + this.Hyearmonth.Value + "&codeid=" + this.Hcodeid.Value + "&timetype=" + this.Htimetype.Value + "&plantype=" + this.Hplantype.Value + "&targettype=" + this.Hplantype.Value;
        // On success the client callback also empties the #Hbranchno and #Hyearmonth inputs before
        // it refreshes the grid through the search button.
        ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "add", "var iWidth=350;var iHeight=300;var iTop = (window.screen.availHeight-30-iHeight)/2;\r\n" +
            "              var iLeft = (window.screen.availWidth-10-iWidth)/2; \r\n" +
            "              var val=window.showModalDialog('" + HttpUtility.JavaScriptStringEncode(dig) + "', window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=销售目标 - 修改; center=yes; scroll=no; resizable=no; status=no'); var OpenTargetCallback = function(val){if(val){  alert('保存成功');$('#Hbranchno').val('');$('#Hyearmonth').val(''); document.getElementById('" + btnSearch.ClientID + "').click();} };", true);

        Hyearmonth.Value = "";
        Hcodeid.Value = "";
        Hplantype.Value = "";
        Htimetype.Value = "";
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(Hyearmonth.Value.Trim()) || string.IsNullOrEmpty(Hcodeid.Value.Trim()) || string.IsNullOrEmpty(Htimetype.Value.Trim()) || string.IsNullOrEmpty(Hplantype.Value.Trim()))
        {
            BasePage.Alert("请选择一条数据", this.Page);
            return;
        }
        // Deletes by the composite key year-month, code, plan type and time type, the same four
        // values checked above.
        TargetQueryBLL.DeleteSaleTarget(this.Hyearmonth.Value, this.Hcodeid.Value, this.Hplantype.Value, this.Htimetype.Value);

        BasePage.Alert("删除成功", this.Page);
        Hyearmonth.Value = "";
        Hcodeid.Value = "";
        Hplantype.Value = "";
        Htimetype.Value = "";
        // Rebinding after the hidden fields are cleared shows the grid without the deleted row and
        // with no selection.
        BindData();
    }

    protected void gvMsg_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        BindData();
    }
    /// <summary>
    /// Stores the chosen node's value and text for later queries and imports, then rebinds from the
    /// first page so the new type is not shown at a stale page index.
    /// </summary>
    protected void TVTargetType_SelectedNodeChanged(object sender, EventArgs e)
    {
        Htargettype.Value = "";
        Htargettype.Value = TVTargetType.SelectedNode.Value;
        Htargetname.Value = TVTargetType.SelectedNode.Text;
        // The root shares value "0" with the store node, so its text is checked and its type is
        // replaced by "9", which means no concrete type.
        if (Htargetname.Value == "类型")
        {
            Htargettype.Value = "9";
        }
        gvMsg.CurrentPageIndex = 0;
        gvMsg.DataTableBing();
    }
    protected void btnSet_Click(object sender, EventArgs e)
    {
        // The menuId query value identifies which column layout to open; opertype 1 and the search
        // button's client id let the settings window refresh the grid when it closes.
        string menu_id = Request.QueryString["menuId"].ToString();
        int opertype = 1;
        BasePage.OpenColumnsSettingWindow(menu_id, opertype, GVar.OperId, gvMsg, Page, btnSearch.ClientID, "TargetSetting");
    }

    protected void btnImport_Click(object sender, EventArgs e)
    {
        // hideFileName holds only the chosen file's name; the file content itself comes later from
        // the fileUploadItemNo control.
        string fileName = this.hideFileName.Value.Trim();

        if (string.IsNullOrEmpty(fileName))
        {
            BasePage.AlertAndRefresh("请先选择要导入的文件，然后再导入!", Page);
            return;
        }

        UploadAndImportFileNew(fileName, "fileUploadItemNo");
    }
    /// <summary>
    /// Saves the uploaded workbook to disk, turns each sheet row into a t_da_sale_target, checks
    /// it, rejects rows duplicated in the file or already stored, and looks up the display name for
    /// each row. Rows are inserted only if every row passed. Every outcome, including an unexpected
    /// exception, ends in an alert that refreshes the page.
    /// </summary>
    private void UploadAndImportFileNew(string fileName, string strUploadType)
    {
        string tptype = Htargettype.Value;
        BDItemClsBll bLLCls = new BDItemClsBll();
        BDBranchInfoBll bLLBranch = new BDBranchInfoBll();
        BDItemBrandBll bLLBrand = new BDItemBrandBll();
        SYSOperatorBll bLLOperater = new SYSOperatorBll();
        RMSalemanBll bLLSale = new RMSalemanBll();
        // An empty type (nothing picked yet) or "9" (the root) has no Plan_type to give the
        // imported rows, so the import stops here.
        if (string.IsNullOrEmpty(tptype) || tptype == "9")
        {
            BasePage.AlertAndRefresh("请选择左侧类型后再导入!", Page);
            return;
        }

        List<t_da_sale_target> imporList = new List<t_da_sale_target>();

        try
        {


            string diskPath = string.Empty;
            try
            {
                // Takes the third ';'-separated segment of the ChartImageHandler app setting and
                // drops its first four characters to get a virtual folder. A missing setting or a
                // shorter value throws and is reported below.
                diskPath = Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
            }
            catch
            {
                BasePage.AlertAndRefresh("Web.config配置文件中上传路径ChartImageHandler未配置正确!", Page);
                return;
            }

            if (!Directory.Exists(diskPath))
            {
                Directory.CreateDirectory(diskPath);
            }

            string filenm = System.IO.Path.GetFileNameWithoutExtension(fileName);
            string extension = System.IO.Path.GetExtension(fileName);
            // A timestamp is inserted before the extension so repeated uploads of one name land in
            // different files; for example "plan.xlsx" becomes "plan" followed by 14 timestamp
            // digits and ".xlsx".
            string fName = string.Format("{0}{1}{2}", filenm, DateTime.Now.ToString("yyyyMMddhhmmss"), extension);

            string diskFileName = System.IO.Path.Combine(diskPath, fName);
            if (File.Exists(diskFileName))
            {
                File.Delete(diskFileName);
            }

            // Only .xls and .xlsx are accepted, in any letter case; anything else stops before the
            // file is saved.
            if (!extension.ToUpper().Equals(".XLS") && !extension.ToUpper().Equals(".XLSX"))
            {
                BasePage.AlertAndRefresh("导入的格式不正确，只能导入xls文件", Page);
                return;
            }
            // The file is saved only for the "fileUploadItemNo" upload type, the only value
            // btnImport_Click passes.
            if (strUploadType.Equals("fileUploadItemNo"))
            {
                this.fileUploadItemNo.PostedFile.SaveAs(diskFileName);
            }

            string message = string.Empty;
            bool r = true;
            DataTable dtExcelData = new DataTable();
            if (extension.ToUpper().Equals(".XLS") || extension.ToUpper().Equals(".XLSX"))
            {
                // This DataTable is used only to reject an empty file; the rows themselves are
                // read again below with NPOI.
                dtExcelData = ExcelHelper.GetDataTable(diskFileName, false);
                if (dtExcelData.Rows.Count == 0)
                {
                    BasePage.AlertAndRefresh("导入的数据为空，请重新导入！", Page);

                    return;
                }

                using (FileStream stream = new FileStream(diskFileName, FileMode.Open, FileAccess.Read))
                {
                    IWorkbook workbook = null;
                    // The legacy binary format needs HSSFWorkbook and the OOXML format needs
                    // XSSFWorkbook; the extension picks the reader.
                    if (extension.ToUpper().Equals(".XLS"))
                    {
                        workbook = new HSSFWorkbook(stream);
                    }
                    else if (extension.ToUpper().Equals(".XLSX"))
                    {

                        workbook = new XSSFWorkbook(stream);
                    }

                    if (workbook != null)
                    {

                        ISheet sheet = workbook.GetSheetAt(0);//读取第一个sheet，当然也可以循环读取每个sheet
                        int LastRowNum = sheet.LastRowNum;
                        // Reading stops at row index 1999. Row 0 is the header and is skipped, so
                        // at most 1999 data rows are imported and later rows are ignored without a
                        // message.
                        if (LastRowNum > 1999)
                        {
                            LastRowNum = 1999;

                        }

                        for (int i = sheet.FirstRowNum; i <= LastRowNum; i++)
                        {
                            if (i == 0)
                            {
                                continue;
                            }
                            // Columns 0 to 6 are code, time type, year-month, sales amount, profit
                            // amount, start date and end date. A missing row or cell, or blank
                            // text, becomes an empty string, or 0 for the amounts.
                            t_da_sale_target tmpModel = new t_da_sale_target
                            {
                                Code_id = sheet.GetRow(i) == null || sheet.GetRow(i).GetCell(0) == null || string.IsNullOrEmpty(sheet.GetRow(i).GetCell(0).ToString().Trim()) ? "" : sheet.GetRow(i).GetCell(0).ToString().Trim(),
                                Time_type = sheet.GetRow(i) == null || sheet.GetRow(i).GetCell(1) == null || string.IsNullOrEmpty(sheet.GetRow(i).GetCell(1).ToString().Trim()) ? "" : sheet.GetRow(i).GetCell(1).ToString().Trim(),
                                Year_month = sheet.GetRow(i) == null || sheet.GetRow(i).GetCell(2) == null || string.IsNullOrEmpty(sheet.GetRow(i).GetCell(2).ToString().Trim()) ? "" : sheet.GetRow(i).GetCell(2).ToString().Trim(),
                                Sale_amt = sheet.GetRow(i) == null || sheet.GetRow(i).GetCell(3) == null || string.IsNullOrEmpty(sheet.GetRow(i).GetCell(3).ToString().Trim()) ? 0 : SIConverter.TryDec(sheet.GetRow(i).GetCell(3).ToString().Trim()),
                                Profit_amt = sheet.GetRow(i) == null || sheet.GetRow(i).GetCell(4) == null || string.IsNullOrEmpty(sheet.GetRow(i).GetCell(4).ToString().Trim()) ? 0 : SIConverter.TryDec(sheet.GetRow(i).GetCell(4).ToString().Trim()),
                                start_date = sheet.GetRow(i) == null || sheet.GetRow(i).GetCell(5) == null || string.IsNullOrEmpty(sheet.GetRow(i).GetCell(5).ToString().Trim())  ? "" : SIConverter.TryStr(sheet.GetRow(i).GetCell(5).ToString().Trim()),
                                end_date = sheet.GetRow(i) == null || sheet.GetRow(i).GetCell(6) == null || string.IsNullOrEmpty(sheet.GetRow(i).GetCell(6).ToString().Trim()) ? "" : SIConverter.TryStr(sheet.GetRow(i).GetCell(6).ToString().Trim()),
                                
                                Memo = "导入目标",
                                Plan_type = tptype
                            };
                            string message1 = "";
                            // Validation runs while Time_type still holds the sheet's text,
                            // because CheckImportData tests for "活动计划"; it is converted to a code
                            // only after the check passes.
                            if (CheckImportData(tmpModel, out message1))
                            {
                                // "年计划" maps to "1", "月计划" to "0", and every other text that
                                // passed validation to "Z".
                                if (tmpModel.Time_type == "年计划")
                                {
                                    tmpModel.Time_type = "1";
                                }
                                else if (tmpModel.Time_type == "月计划")
                                {
                                    tmpModel.Time_type = "0";
                                }
                                else
                                {
                                    tmpModel.Time_type = "Z";
                                    tmpModel.Year_month = tmpModel.Year_month;

                                }
                                
                                // Rows count as duplicates within the file when year-month and
                                // code match, whatever their time type. Only the later row is
                                // reported, and the first one stays in the list.
                                var dr = imporList.Where(t => t.Year_month == tmpModel.Year_month && t.Code_id == tmpModel.Code_id).ToList();
                                if (dr != null && dr.Count > 0)
                                {
                                    r = false;
                                    // Row numbers are shown as i + 1, which matches the
                                    // spreadsheet's 1-based numbering with the header as row 1.
                                    message += string.Format("第{0}行数据检测异常，错误信息：导入文件中存在重复的数据！    ", (i + 1).ToString());
                                  
                                    continue;
                                }

                                // Checks the database for a target with the same year-month, code,
                                // plan type and converted time type.
                                if (TargetQueryBLL.ExistsSaleTarget(tmpModel.Year_month, tmpModel.Code_id, tmpModel.Plan_type, tmpModel.Time_type))
                                {
                                    r = false;
                                    message += string.Format("第{0}行数据检测异常，错误信息：该目标已经存在！    ", (i + 1).ToString());

                                    continue;
                                }
                                // The display name is looked up by the same type codes as the
                                // tree. A salesclerk with no record keeps an empty name instead of
                                // failing.
                                switch (tmpModel.Plan_type)
                                {
                                    case "0":
                                        tmpModel.Code_name = bLLBranch.GetBranchName(tmpModel.Code_id);
                                        break;
                                    case "1":
                                        tmpModel.Code_name = bLLCls.GetClsName(tmpModel.Code_id);
                                        break;
                                    case "2":
                                        tmpModel.Code_name = bLLBrand.getBrandName(tmpModel.Code_id);
                                        break;
                                    case "3":
                                        tmpModel.Code_name = string.Empty;
                                        DataTable dtSale = bLLSale.SelectById(tmpModel.Code_id);
                                        if (dtSale != null && dtSale.Rows.Count > 0)
                                        {
                                            tmpModel.Code_name = dtSale.Rows[0]["sale_name"].ToString();
                                        }
                                        break;
                                    case "4":
                                        tmpModel.Code_name = bLLOperater.GetOperatorName(tmpModel.Code_id);
                                        break;
                                    default:
                                        tmpModel.Code_name = string.Empty;
                                        break;
                                }
                                imporList.Add(tmpModel);

                            }
                            else
                            {
                                r = false;
                                // A failed row adds its message and processing continues, so one
                                // alert lists every bad row at once.
                                message += string.Format("第{0}行数据检测异常，错误信息：{1}   \\r\\\n ", (i + 1).ToString(), message1);
                            }
                        }

                    }
                }
            }
            // r is still true only if no row failed. One bad row means nothing is inserted, so the
            // sheet can be corrected and imported again in full.
            if (r)
            {
                // The per-row message text is replaced by the insert summary from BatchInsertData.
                r = BatchInsertData(imporList, out message);

                if (File.Exists(diskFileName))
                {
                    File.Delete(diskFileName);
                }

                BasePage.AlertAndRefresh(message, Page);
            }
            else
            {
                BasePage.AlertAndRefresh(message, Page);
                return;
            }

        }
        catch (Exception ex)
        {
            // Any exception from saving, reading or checking shows its full text in the alert and
            // ends the import without inserting.
            BasePage.AlertAndRefresh(ex.ToString(), Page);
            return;
        }
    }

    /// <summary>
    /// Checks one parsed row and collects every problem in message, not only the first, returning
    /// false if any check failed. The code must be non-empty and must exist for the row's type.
    /// Amounts must be above zero, and the date must be "yyyy" or "yyyy-MM", except for "活动计划"
    /// rows, which need a start date on or before the end date.
    /// </summary>
    private bool CheckImportData(t_da_sale_target tmpeModel, out string message)
    {
        bool r = true;
        message = "";
        try
        {
            switch (tmpeModel.Plan_type)
            {
                case "0":
                    {
                        // For stores an empty code skips the existence check; the other types
                        // still run their lookup after reporting an empty code.
                        if (string.IsNullOrEmpty(tmpeModel.Code_id))
                        {
                            message += string.Format("门店编号{0}必须录入！", tmpeModel.Code_id);
                            r = false;
                            break;
                        }
                        // Store and salesclerk and operator lookups are limited by the login
                        // branch, trade type, area flag and operator, so a code outside the user's
                        // scope counts as not found.
                        if (!TargetQueryBLL.ExistsBranchNo(tmpeModel.Code_id, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
                        {
                            message += string.Format("门店编号{0}不存在！", tmpeModel.Code_id);
                            r = false;
                        }
                        break;
                    }
                case "1":
                    {
                        if (string.IsNullOrEmpty(tmpeModel.Code_id))
                        {
                            message += string.Format("类别编号{0}无效！", tmpeModel.Code_id);
                            r = false;
                        }
                        if (!TargetQueryBLL.ExistsCLS(tmpeModel.Code_id))
                        {
                            message += string.Format("类别编号{0}不存在！", tmpeModel.Code_id);
                            r = false;
                        }
                        break;
                    }
                case "2":
                    {
                        if (string.IsNullOrEmpty(tmpeModel.Code_id))
                        {
                            message += string.Format("品牌编号{0}无效！", tmpeModel.Code_id);

                            r = false;
                        }
                        if (!TargetQueryBLL.ExistsBrand(tmpeModel.Code_id))
                        {
                            message += string.Format("品牌编号{0}不存在！", tmpeModel.Code_id);
                            r = false;
                        }
                        break;
                    }
                case "3":
                    {
                        if (string.IsNullOrEmpty(tmpeModel.Code_id))
                        {
                            message += string.Format("营业员编号{0}无效！", tmpeModel.Code_id);

                            r = false;
                        }
                        if (!TargetQueryBLL.ExistsSaleID(tmpeModel.Code_id, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
                        {
                            message += string.Format("营业员编号{0}不存在！", tmpeModel.Code_id);
                            r = false;
                        }
                        break;
                    }
                case "4":
                    {
                        if (string.IsNullOrEmpty(tmpeModel.Code_id))
                        {
                            message += string.Format("业务员编号{0}无效！", tmpeModel.Code_id);

                            r = false;
                        }
                        if (!TargetQueryBLL.ExistsOperator(tmpeModel.Code_id, GVar.LoginBranchNo, GVar.TradeType, GVar.IsAreaOper, GVar.OperId))
                        {
                            message += string.Format("业务员编号{0}不存在！", tmpeModel.Code_id);
                            r = false;
                        }
                        break;
                    }
               
                default:
                    {
                        message += "目标类型无效！";
                        r = false;
                        break;
                    }
            }

            // Blank amount cells were already turned into 0 by the caller, so a missing amount
            // fails this check just like a zero or negative one.
            if (tmpeModel.Sale_amt <= 0 && tmpeModel.Sale_amt != null)
            {
                message += "目标销售金额必须为数字，且必须大于0！";
                r = false;
            }
            if (tmpeModel.Profit_amt <= 0 && tmpeModel.Profit_amt != null)
            {
                message += "目标毛利金额必须为数字，且必须大于0！";
                r = false;
            }
            if (string.IsNullOrEmpty(tmpeModel.Year_month))
            {
                message += "目标日期必须录入！";
                r = false;
                    
            }
            else
            {
                // Splitting on '-' gives one part for a year and two for a year-month;
                // "2021-01-05" gives three parts and is rejected.
                string[] trmo = tmpeModel.Year_month.Split('-');
                if (tmpeModel.Time_type != "活动计划")
                {
                    if (trmo == null || (trmo.Length != 1 && trmo.Length != 2))
                    {
                        message += "目标日期格式为2021或2021-01！";
                        r = false;
                    }
                    else if (trmo.Length == 1)
                    //特殊处理， 不能使用isdate 判断， 2021   isdate('2021') = false  isdate('2021-01')=TRUE 
                    {
                        
                        // A single part must be exactly four digits, so "2021" passes and "21"
                        // fails.
                        Match match1 = Regex.Match(tmpeModel.Year_month, @"^\d{4}$");
                        if (match1.Success == false)
                        {
                            message += "目标日期格式为4位数字！";
                            r = false;
                        }
                    }
                    else if (trmo.Length == 2)
                    {
                        string year = trmo[0];
                        string month = trmo[1];

                        Match match1 = Regex.Match(year, @"^\d{4}$");
                        if (match1.Success == false)
                        {
                            message += "目标日期格式为4位数字！";
                            r = false;
                        }

                        // The month must be exactly two digits, so "2021-1" fails here while
                        // "2021-01" passes on to the range check.
                        Match match2 = Regex.Match(month, @"^\d{2}$");
                        if (match2.Success == false)
                        {
                            message += "目标月份格式为2位数字！";
                            r = false;
                        }
                        else
                        {

                            // "2021-13" passes the two-digit test but fails here because 13 > 12;
                            // "2021-00" fails because 0 is not above 0.
                            if (SIConverter.TryInt(month) > 12 || SIConverter.TryInt(month) <= 0)
                            {
                                message += "目标月份不能超过12且大于0！";
                                r = false;
                            }
                        }
                    }
                    else
                    {
                        message += "目标日期格式为2021或2021-01！";
                        r = false;
                    }
                }
            }
            // Activity plans skip the year-month format rules above but need both dates. A value
            // that cannot be parsed becomes DateTime.MinValue and is reported as missing.
            if (tmpeModel.Time_type == "活动计划")
            {
                DateTime stDay = SIConverter.TryDateTime(tmpeModel.start_date, DateTime.MinValue);
                DateTime enDay = SIConverter.TryDateTime(tmpeModel.end_date, DateTime.MinValue);
                if (stDay == DateTime.MinValue || enDay == DateTime.MinValue)
                {
                    message += "开始日期和结束日期必须录入！";
                    r = false;
                }
                else if (stDay > enDay)
                {
                    message += "结束日期必须大于开始日期！";
                    r = false;
                }
            }

        }
        catch (Exception ex)
        {
            // An exception replaces everything collected so far with its own message, and the row
            // counts as invalid.
            r = false;
            message = ex.Message;
        }
        return r;
    }

    /// <summary>
    /// Inserts each row on its own and counts successes. The summary message reports the total,
    /// inserted and failed counts; for example 10 rows with 7 inserts gives 10, 7 and 3.
    /// </summary>
    private bool BatchInsertData(List<t_da_sale_target> importModelList, out string message)
    {
        bool r = true;

        int rows = importModelList.Count;
        int importRows = 0;
        message = "";

        string Logmsg = "";
        try
        {
            foreach (var tmpModel in importModelList)
            {
                if (TargetQueryBLL.InsertSaleTarget(tmpModel))
                {
                    importRows++;
                }
                else
                {
                    r = false;
                    // Logmsg is overwritten on each failure, so the summary names only the last
                    // row that failed to insert.
                    Logmsg = string.Format("   {0}写入数据库失败！", tmpModel.Plan_type + "_" + tmpModel.Code_id + "_" + tmpModel.Year_month + "_");
                }
            }
        }
        catch (Exception ex)
        {
            // An exception ends the loop, so rows after it are never tried and count as failed in
            // rows - importRows.
            r = false;
            Logmsg = ex.Message;
        }
        if (r)
        {
            message = string.Format("导入完成，成功导入{0}条记录", importRows.ToString());
        }
        else
        {
            message = string.Format("导入完成，导入文件中共有{0}条记录，成功导入{1}条，导入失败{2}条，错误信息：{3}", rows.ToString(), importRows.ToString(), (rows - importRows).ToString(), Logmsg);
        }
        return r;
    }
}
