/*
 * Maintains the mapping from item numbers to tax classification codes. A paged grid lists
 * mappings, optionally filtered by an item-number keyword. Buttons open a modal input dialog to
 * add or edit the selected item, or delete it, and an Excel upload bulk-inserts new mappings. The
 * selected item number travels in hidItemN0, whose client ID is handed to the client-side checks
 * wired to modify and delete. Imports flow from UploadAndImportFile, which parses the first sheet,
 * into UploadSaveDb, which keeps only known items that have no mapping yet; the grid is then
 * rebound.
 */
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.WebControl;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// 货品税收编码设置
/// </summary>
public partial class ProCode_Bas_ItemTaxNo : BasePage
{
    BDItemTaxBll _objBDItemTaxBll = new BDItemTaxBll();
    private BDItemInfoBll _objItemInfoBll = new BDItemInfoBll();
    private BDBaseCodeBll _objBasecode = new BDBaseCodeBll();
    //添加查询条件参数
    private string strQurey
    {
        // Backed by ViewState, so the mode chosen in btnQuery_Click survives later paging and
        // rebinding postbacks. Before any query it reads as an empty string, which
        // DataBindGridView treats like "0", meaning no filter.
        get { return ViewState["strQurey"] == null ? string.Empty : ViewState["strQurey"].ToString(); }
        set { ViewState["strQurey"] = value; }
    }
    private static int index = 0;
    CommReport objprint = new CommReport();
    /// <summary>
    /// 是否导入标识
    /// </summary>
    private bool isImport;

    private string importCardId = "";
    /// <summary>
    /// Runs on every request. The placeholder colouring is recomputed each time from the posted
    /// text, while menu-id capture and button wiring happen only on the first load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //条文文本框占位符提示处理
        if (txtItemNo.Text == "关键字可输入货号进行查询")
        {
            txtItemNo.ForeColor = System.Drawing.Color.Silver;
        }
        else
        {
            txtItemNo.ForeColor = System.Drawing.Color.Black;
        }

        if (!this.IsPostBack)
        {
            if (Request.QueryString["menuId"] != null)
            {
                hidMenuId.Value = Request.QueryString["menuId"].ToString();
            }
            // ModifyCheck and DeleteCheck receive the rendered ID of hidItemN0. If the onclick
            // handler returns false, the postback is cancelled and the server click handler does
            // not run.
            this.btnModify.Attributes.Add("onclick", "if(!ModifyCheck('" + this.hidItemN0.ClientID + "')) return false;");
            this.btnDelete.Attributes.Add("onclick", "if(!DeleteCheck('" + this.hidItemN0.ClientID + "')) return false;");
            gvOrderList.ResetEmptyData();
        }
    }

    /// <summary>
    /// 新增
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnInsert_Click(object sender, EventArgs e)
    {
        // The menu id and the selected item number are URI-escaped and then JavaScript-escaped
        // before they go inside the single-quoted URL. Math.random() is appended as filter so each
        // opening uses a distinct URL. If the page was opened without menuId, ToString on null
        // throws and the empty catch means no dialog appears.
        try
        {
            // The dialog size comes from iWidth and iHeight, which are reused in the
            // showModalDialog feature string: 300 by 250 pixels.
            string jsPosition = "var iWidth=300;var iHeight=250;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";

            //弹出信息输入框
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + jsPosition + "window.showModalDialog('ItemTaxNoInput.aspx?menuId=" + HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(Request.QueryString["menuId"].ToString())) + "&item_no=" + HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(hidItemN0.Text.Trim())) + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=新增税收编码; center=yes; scroll=no; resizable=no; status=no');</script>", false);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 编辑
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Opens the same dialog as btnInsert_Click with a different title; ItemTaxNoInput uses the
        // passed item_no to prefill its form.
        try
        {
            string jsPosition = "var iWidth=300;var iHeight=250;var iTop = (window.screen.availHeight-30-iHeight)/2;var iLeft = (window.screen.availWidth-10-iWidth)/2;";
            //弹出信息输入框
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script> " + jsPosition + "window.showModalDialog('ItemTaxNoInput.aspx?menuId=" + HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(Request.QueryString["menuId"].ToString())) + "&item_no=" + HttpUtility.JavaScriptStringEncode(Uri.EscapeDataString(hidItemN0.Text.Trim())) + "&filter='+Math.random(), window, 'dialogHeight='+iHeight+'px; dialogWidth='+iWidth+'px; title=编辑税收编码; center=yes; scroll=no; resizable=no; status=no');</script>", false);
        }
        catch (Exception) { }
    }

    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {
            //得到选中行的ID
            string codeListID = hidItemN0.Text.Trim();
            // Repeats the empty-selection check on the server; nothing is deleted when hidItemN0
            // is blank.
            if (string.IsNullOrEmpty(codeListID))
            {
                Alert("请选择指定的数据!", this.Page);
                return;
            }
            //删除
            if (_objBDItemTaxBll.Delete(hidItemN0.Text.Trim()) < 1)
            {
                // Delete reports the number of affected rows, so a result below one means no row
                // was removed.
                Alert("删除失败!", this.Page);
                return;
            }
            // Clears the selection before rebinding so a later modify or delete does not target
            // the removed row.
            hidItemN0.Text = "";
            Alert("删除成功!", this.Page);
            gvOrderList.DataTableBing();
        }
        catch (Exception)
        {
            Alert("删除失败!", this.Page);
        }
    }

    protected void btnQuery_Click(object sender, EventArgs e)
    {
        // Both the placeholder text and a blank box count as no keyword. The box is emptied so the
        // placeholder is not read back later as a filter.
        if (this.txtItemNo.Text == "关键字可输入货号进行查询" || this.txtItemNo.Text.Trim() == "")
        {
            txtItemNo.Text = "";
            // The query mode is set: "0" means list everything, "1" means filter by the
            // textbox.
            strQurey = "0";
        }
        else
        {
            strQurey = "1";
        }
        // Starts at the first page so a narrower result is not requested at a page index left over
        // from the previous, larger result.
        gvOrderList.CurrentPageIndex = 0;
        gvOrderList.DataTableBing();
        txtItemNo.Focus();
    }

    /// <summary>
    /// 绑定表格数据
    /// </summary>
    protected void gvOrderList_Bind()
    {
        // The paging model is read from the grid, filled by DataBindGridView and stored back on
        // the grid, so the grid keeps both its paging state and the results fetched for it.
        try
        {
            // Loads the column settings for this menu and the current operator before fetching
            // data. If Request["menuId"] is absent, Trim throws and the empty catch abandons the
            // whole bind without a message.
            ColumnsSetting.GetSettings(Request["menuId"].Trim(), 1, GVar.OperId, gvOrderList);
            //获取分页Model
            PagingBase pagingModel = ColumnsSetting.GetPagingModel(gvOrderList);
            //调用数据绑定
            pagingModel = DataBindGridView(pagingModel);
            //保存分页Model
            ColumnsSetting.SetPagingModel(pagingModel, gvOrderList);
            pagingModel.ResultDt.Copy();
        }
        catch (Exception) { }
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    /// <param name="pageModel">分页模型</param>
    /// <returns>分页模型</returns>
    public PagingBase DataBindGridView(PagingBase pageModel)
    {
        // In mode "1" the trimmed keyword becomes the filter; typing " A100 " passes "A100" to
        // GetList. In mode "0", or with an empty ViewState value, the filter stays empty.
        string filter = string.Empty;
        if (strQurey == "1")
        {
            if (this.txtItemNo.Text != "关键字可输入货号进行查询")
            {
                filter = this.txtItemNo.Text.Trim();
            }
            else
            {
                filter = "";
            }
        }
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("QureyStr", filter);
        return _objBDItemTaxBll.GetList(filter, pageModel);
    }

    protected void gvOrderList_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }

    /// <summary>
    /// hideFileName carries the chosen file's name from the client. Only its presence is checked
    /// here; its extension later decides how the uploaded bytes are parsed.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            string filename = hideFileName.Value.Trim();
            if (string.IsNullOrEmpty(filename))
            {
                Alert("请先选择要导入的文件，然后再导入!", Page);
                return;
            }
            UploadAndImportFile(filename, "fileUploadItemNo");
        }
        catch (Exception)
        {
            Alert("导入失败!", Page);
        }
    }

    /// <summary>
    /// fileName supplies only the stem and extension of the saved copy; the content comes from
    /// fileUploadItemNo's posted file. The steps run in order: save the copy to disk, parse it from
    /// disk, hand the rows to UploadSaveDb, delete the copy, rebind the grid.
    /// </summary>
    private void UploadAndImportFile(string fileName, string strUploadType)
    {
        try
        {
            string strPath = string.Empty;
            List<t_bd_item_tax> entity = new List<t_bd_item_tax>();
            //虚拟路径
            try
            {
                // The upload folder is the third ';'-separated segment of the ChartImageHandler
                // app setting, with its first four characters dropped, mapped to a physical path.
                // A missing key, fewer than three segments or a segment shorter than four
                // characters all throw and end the import with the configuration alert.
                strPath = Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
            }
            catch
            {
                Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", Page);
                return;
            }
            //物理路径
            if (!System.IO.Directory.Exists(strPath))
            {
                // Creates the configured folder on demand, so an import works even when it does
                // not exist yet.
                System.IO.Directory.CreateDirectory(strPath);
            }
            //导入文件集成新的完整路径 
            string strFileName = System.IO.Path.GetFileNameWithoutExtension(fileName);
            string strFileExtension = System.IO.Path.GetExtension(fileName);
            // A fourteen-digit timestamp goes between stem and extension, so "tax.xlsx" becomes
            // "tax" plus fourteen digits plus ".xlsx". Imports of the same name at different times
            // therefore get different paths, and the delete below clears a same-second repeat.
            string strNewFileName = string.Format("{0}{1}{2}", strFileName, System.DateTime.Now.ToString("yyyyMMddhhmmss"), strFileExtension);
            string strFilePathName = System.IO.Path.Combine(strPath, strNewFileName);
            //如果已经存在，则先删除之前的导入文件
            if (System.IO.File.Exists(strFilePathName))
            {
                System.IO.File.Delete(strFilePathName);
            }
            // The comparison ignores case, so ".Xlsx" passes. Any other extension returns before
            // the upload is written to disk.
            if (!strFileExtension.ToUpper().Equals(".XLS") && !strFileExtension.ToUpper().Equals(".XLSX"))
            {
                Alert("导入的格式不正确，只能导入xls文件", Page);
                return;
            }

            // The upload is written to disk first and then reopened by path for NPOI to read.
            fileUploadItemNo.PostedFile.SaveAs(strFilePathName);
            if (strFileExtension.ToUpper().Equals(".XLS"))
            {
                DataTable dt = new DataTable();
                using (FileStream fileStream = new FileStream(strFilePathName, FileMode.Open, FileAccess.Read))
                {
                    //2003的xls需要使用NPOI方式打开读取
                    NPOI.HSSF.UserModel.HSSFWorkbook workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(fileStream);
                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(0);
                    // Scans rows from FirstRowNum to LastRowNum inclusive; GetRow returns null for
                    // rows never written, hence the skip. Column A is the item number and column B
                    // the tax code, and a row missing either is dropped. A header row with text in
                    // both cells is kept here and falls out in UploadSaveDb only if its first cell
                    // matches no known item.
                    for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
                    {
                        if (sheet.GetRow(i) == null)
                        {
                            continue;
                        }
                        string strItemNo = string.Empty;
                        string strTaxNo = string.Empty;
                        if (sheet.GetRow(i).GetCell(0) != null)
                        {
                            strItemNo = sheet.GetRow(i).GetCell(0).ToString();
                        }
                        if (sheet.GetRow(i).GetCell(1) != null)
                        {
                            strTaxNo = sheet.GetRow(i).GetCell(1).ToString();
                        }
                        if (!string.IsNullOrWhiteSpace(strItemNo) && !string.IsNullOrWhiteSpace(strTaxNo))
                        {
                            entity.Add(new t_bd_item_tax
                            {
                                item_no = strItemNo,
                                tax_no = strTaxNo,
                                oper_date = System.DateTime.Now
                            });
                        }
                    }
                }
            }
            else if (strFileExtension.ToUpper().Equals(".XLSX"))
            {
                DataTable dt = new DataTable();
                using (FileStream fileStream = new FileStream(strFilePathName, FileMode.Open, FileAccess.Read))
                {
                    //2007的xlsx需要使用NPOI方式打开读取
                    NPOI.XSSF.UserModel.XSSFWorkbook workbook = new NPOI.XSSF.UserModel.XSSFWorkbook(fileStream);
                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(0);
                    // Same row scan as the .xls branch; only the workbook class differs,
                    // XSSFWorkbook being NPOI's reader for the Office Open XML format.
                    for (int i = sheet.FirstRowNum; i <= sheet.LastRowNum; i++)
                    {
                        if (sheet.GetRow(i) == null)
                        {
                            continue;
                        }
                        string strItemNo = string.Empty;
                        string strTaxNo = string.Empty;
                        if (sheet.GetRow(i).GetCell(0) != null)
                        {
                            strItemNo = sheet.GetRow(i).GetCell(0).ToString();
                        }
                        if (sheet.GetRow(i).GetCell(1) != null)
                        {
                            strTaxNo = sheet.GetRow(i).GetCell(1).ToString();

                        }
                        if (!string.IsNullOrWhiteSpace(strItemNo) && !string.IsNullOrWhiteSpace(strTaxNo))
                        {
                            entity.Add(new t_bd_item_tax
                            {
                                item_no = strItemNo,
                                tax_no = strTaxNo,
                                oper_date = System.DateTime.Now
                            });
                        }
                    }
                }
            }
            // An empty list only raises an alert and execution continues. UploadSaveDb returns at
            // once on an empty list, and the copy is still deleted and the grid rebound.
            if (entity == null || entity.Count <= 0)
            {
                Alert("未找到有效的数据", Page);
            }
            UploadSaveDb(entity);

            if (System.IO.File.Exists(strFilePathName))
            {
                System.IO.File.Delete(strFilePathName);
            }
            gvOrderList.DataTableBing();
            Alert("导入完成,无效的数据会自动舍弃", Page);
        }
        catch (Exception ex)
        {
            Alert(ex.ToString(), Page);
        }
    }

    /// <summary>
    /// 保存数据到数据库
    /// </summary>
    /// <param name="entity"></param>
    private void UploadSaveDb(List<t_bd_item_tax> entity)
    {
        // A row reaches InsertAll only if GetNoByNos returns its item number and SelectByItems
        // finds no existing tax row for it, so an import never changes existing mappings.
        // Importing A, B and C when only A and B are known items and B already has a code inserts
        // only A.
        if (entity == null || entity.Count <= 0)
        {
            return;
        }
        //排除无效的数据
        List<string> remove_item_nos = new List<string>();
        List<string> Contains_item_nos = new List<string>();
        DataTable dt = _objItemInfoBll.GetNoByNos(entity.Select(p => p.item_no).ToArray());
        if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Contains_item_nos.Add(dt.Rows[i]["item_no"].ToString());
            }
        }
        // List.Contains uses exact, case-sensitive string equality against the returned item_no
        // values, so an item number differing in case or whitespace is discarded.
        entity = entity.Where(p => Contains_item_nos.Contains(p.item_no)).ToList();
        string[] item_nos = entity.Select(p => p.item_no).ToArray();
        if (item_nos != null && item_nos.Count() > 0)
        {
            DataTable table = _objBDItemTaxBll.SelectByItems(item_nos);
            if (table != null && table.Rows != null && table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    remove_item_nos.Add(table.Rows[i]["item_no"].ToString());
                }
            }
        }

        if (remove_item_nos != null && remove_item_nos.Count > 0)
        {
            // Repeated item numbers within the file are not merged here; every copy that passed
            // the filters goes to InsertAll.
            entity = entity.Where(p => !remove_item_nos.Contains(p.item_no)).ToList();
        }
        if (entity == null || entity.Count <= 0)
        {
            return;
        }
        _objBDItemTaxBll.InsertAll(entity);
    }
}
