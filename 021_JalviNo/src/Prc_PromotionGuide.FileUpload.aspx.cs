/*
 * Imports a tab-, comma- or space-separated .TXT file of item codes into one of the promotion
 * page's grids. UploadAndImportFile saves the posted file under a timestamped name, reads it into
 * fixed-width string rows and deletes it. It then branches on hidCurrentPage and the upload type
 * to fill the main item grid (gvList), the gift grid (gvSend) or the exclusion grid
 * (GridExcludeItem). Item lookup goes through ImportDataToDTO, or through ImportExecDataToDTO for
 * exclusions, and codes that were not found or were blocked by status are reported afterwards in
 * alerts. The import reads MasterModel and the hidden row-ID text boxes, and writes the last
 * assigned row ID back to hidtxtSelectsRowID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using EVMETOR.Common;
using EVMETOR.Common.Common;
using EVMETOR.ISHOP4.BLL;

/// <summary>
/// Web.Pages.Procode.Prc_PromotionGuide
/// 添加商品促销方案
/// </summary>
public partial class ProCode_Prc_PromotionGuide : BasePage
{
    /// <summary>
    /// 上传并导入文件数据
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="upType"></param>
    private void UploadAndImportFile(string fileName, PromUploadType upType)
    {
        // The outer try logs any exception as JSON and rethrows it, and the finally block writes
        // an end marker whether the import succeeded, returned early after an alert, or failed.
        try
        {
            // Log lines written here and in the finally block bracket each import run in the
            // "Promotion" log.
            LogHelper.WriteLog("Promotion", "UploadAndImportFile begin");
            // Stays empty if reading the setting fails, but the early return below means it is
            // never used empty.
            string uploadPath = string.Empty;
            try
            {
                // Takes the third ';'-separated part of the ChartImageHandler app setting, drops
                // its first four characters and maps the remaining virtual path to a physical
                // folder. A missing key, fewer than three parts or a part shorter than four
                // characters throws, which the catch turns into an alert.
                uploadPath = Server.MapPath(System.Configuration.ConfigurationManager.AppSettings["ChartImageHandler"].Split(';')[2].Substring(4));
            }
            catch
            {
                // The alert replaces the exception, so a bad setting ends the import quietly
                // without going to the outer log.
                Alert("Web.config配置文件中上传路径ChartImageHandler未配置正确!", Page);
                return;
            }

            //如果文件夹不存在，则创建
            if (!Directory.Exists(uploadPath))
            {
                // CreateDirectory also creates any missing parent folders, so a fresh deployment
                // needs no folder set up in advance.
                Directory.CreateDirectory(uploadPath);
            }

            //文件主名字
            string fileMainName = Path.GetFileNameWithoutExtension(fileName);

            //文件扩展名
            string fileRearName = Path.GetExtension(fileName);

            //组合一个文件名：主文件名+日期时间串+扩展名
            string newFileName = string.Format("{0}{1}{2}", fileMainName, DateTime.Now.ToString("yyyyMMddhhmmss"), fileRearName);

            //完整的OS文件名
            string filePath = Path.Combine(uploadPath, newFileName);

            //如果文件存在，删除之
            if (File.Exists(filePath))
            {
                // Clears a leftover file from an earlier upload in the same second so SaveAs
                // writes a fresh copy.
                File.Delete(filePath);
            }
            // The extension check is case-insensitive through ToUpper, so ".txt" and ".Txt" pass
            // and ".csv" is rejected before anything is saved.
            if (!fileRearName.ToUpper().Equals(".TXT"))
            {
                Alert("导入的格式不正确，只能导入.TXT文件!", Page);
                return;
            }
            // Each upload type reads its own FileUpload control, so the type passed in must match
            // the control the user used, or a different control's posted file is read.
            if (upType == PromUploadType.ItemNo) { fileUploadItemNo.PostedFile.SaveAs(filePath); }
            if (upType == PromUploadType.SendItemNo) { fileUploadSendItemNo.PostedFile.SaveAs(filePath); }
            if (upType == PromUploadType.ExecItemNo) { fileUploadExecItemNo.PostedFile.SaveAs(filePath); }
            #region 导入数据
            //文件中的行数据
            ArrayList arrayList = new ArrayList();
            // Every line becomes a string array. All rows together feed the DTO import methods
            // below, which read the item code from index 0.
            using (StreamReader sr = new StreamReader(filePath))
            {
                //逐行读取数据
                string strLine;
                // Reading ends at end of file or, through the break below, at the first empty
                // line, so any rows after a blank line are ignored.
                while ((strLine = sr.ReadLine()) != null)
                {
                    List<string> lst = new List<string>();

                    // Only one delimiter is used per line, with tab taking precedence over comma
                    // and comma over space. For example, "A01,B 2" splits at the comma into "A01"
                    // and "B 2".
                    if (strLine.Contains('\t'))
                    {
                        lst.AddRange(strLine.Split('\t'));
                    }
                    else if (strLine.Contains(','))
                    {
                        lst.AddRange(strLine.Split(','));
                    }
                    else if (strLine.Contains(' '))
                    {
                        lst.AddRange(strLine.Split(' '));
                    }
                    else if (!string.IsNullOrEmpty(strLine))
                    {
                        // A line with no delimiter is a single field, which is usually just an
                        // item code.
                        lst.AddRange(new[] { strLine });
                    }
                    else
                    {
                        // An empty line stops reading entirely instead of being skipped.
                        break;
                    }

                    // Pads each row to at least 10 fields so later index access by column position
                    // cannot run past the end. For example, "A01,5" splits into 2 fields and the
                    // loop runs for index 3 to 10, adding 8 empty strings. Rows already holding 10
                    // or more fields are kept as they are.
                    if (lst != null && lst.Count < 10)
                    {
                        int num = 10;
                        int count = lst.Count;
                        for (int index = count + 1; index <= num; index++)
                        {
                            lst.Add("");
                        }
                    }

                    // Rows are stored as string[], which the DTO import methods cast back when
                    // reading.
                    arrayList.Add(lst.ToArray());
                }
            }

            //删除分割文件
            if (File.Exists(filePath))
            {
                // The saved copy is only a temporary buffer for reading and is removed once its
                // lines are in memory.
                File.Delete(filePath);
            }
            #endregion

            // The branch number is the text before the first '|' in txtBranchList. An empty box
            // yields "" and stops the import, even though the file has already been read.
            string pBranchNo = this.txtBranchList.Text.Split('|')[0];
            if (string.IsNullOrEmpty(pBranchNo))
            {
                Alert("请选择分店!", this.Page);
                return;
            }

            //促销商品
            gvList.DtSource.Clone();

            List<string> noInItemLst = new List<string>();
            List<string> noStutsItemLst = new List<string>();

            // The current promotion rule code decides which grid columns get values and which gift
            // rule codes are allowed.
            String ruleNo = SIString.TryStr(MasterModel.rule_no);
            PromRuleNo promRuleNo = (PromRuleNo)0;
            // A rule_no that is not a PromRuleNo name stops the import with an alert showing the
            // raw code.
            if (!Enum.TryParse(ruleNo, out promRuleNo))
            {
                Alert(string.Format("{0}不能导入！", ruleNo), this.Page);
                return;
            }
            // A file whose first line is empty yields no rows and falls to the "file is empty"
            // alert at the end.
            if (arrayList.Count > 0)
            {
                List<PromImportItemDTO> itemArray = new List<PromImportItemDTO>();

                // Page "2" fills the main grid or the gift grid depending on the upload type, and
                // page "5" fills the exclusion grid. Any other page value imports nothing.
                if (this.hidCurrentPage.Text == "2")
                {
                    if (upType == PromUploadType.ItemNo)
                    {
                        // Item rows are imported only when range_flag is "I". For other ranges an
                        // ItemNo upload does nothing beyond the not-found and status alerts.
                        if (MasterModel.range_flag == "I")
                        {
                            itemArray = ImportDataToDTO(arrayList, promRuleNo, upType, out noInItemLst, out noStutsItemLst);
                            // The grid keeps blank padding rows. Dropping a trailing blank row
                            // first makes the imported rows follow the real data.
                            if (gvList.DtSource.Rows.Count > 0 && SIString.TryStr(gvList.DtSource.Rows[gvList.DtSource.Rows.Count - 1]["item_no"]).Trim() == String.Empty)
                            {
                                gvList.DtSource.Rows.RemoveAt(gvList.DtSource.Rows.Count - 1);
                            }
                            for (int k = 0; k < itemArray.Count; k++)
                            {
                                PromImportItemDTO itemInfoDto = itemArray[k];
                                if (itemInfoDto != null)
                                {
                                    // Unless the DTO allows repeats, an item code already present
                                    // in the grid is skipped, so importing the same file twice
                                    // adds nothing new.
                                    if (!itemInfoDto.canRepeat)
                                    {
                                        // Single quotes are doubled so that a code containing an
                                        // apostrophe still forms a valid DataTable filter
                                        // expression.
                                        DataRow[] repeatRowArray = gvList.DtSource.Select(" item_no = '" + SIString.TryStr(itemInfoDto.item_no).Replace("'", "''") + "'");
                                        if (repeatRowArray.Length > 0)
                                        { continue; }
                                    }
                                    DataRow initRow = gvList.DtSource.NewRow();
                                    // SetColNumber prepares the new row before the item fields are
                                    // copied into it.
                                    SetColNumber(initRow);
                                    initRow["item_no"] = itemInfoDto.item_no;
                                    initRow["item_name"] = itemInfoDto.item_name;
                                    initRow["item_subno"] = itemInfoDto.item_subno;
                                    // The price strings from the DTO are parsed with
                                    // Convert.ToDecimal and re-formatted with GVar.PriceFormat.
                                    // in_price and vip_price are written only when the grid has
                                    // those columns.
                                    initRow["sale_price"] = Convert.ToDecimal(itemInfoDto.sale_price).ToString(GVar.PriceFormat);
                                    if (gvList.DtSource.Columns.Contains("in_price"))
                                    {
                                        initRow["in_price"] = Convert.ToDecimal(itemInfoDto.in_price).ToString(GVar.PriceFormat);
                                    }
                                    if (gvList.DtSource.Columns.Contains("vip_price"))
                                    {
                                        initRow["vip_price"] = Convert.ToDecimal(itemInfoDto.vip_price).ToString(GVar.PriceFormat);
                                    }

                                    // The switch blocks and ifs below copy only the DTO fields
                                    // that the current rule uses, and leave the other columns
                                    // unset. For example, FK fills full_qty and spec_price, and FP
                                    // fills full_qty, limit_qty and limit_amt.
                                    switch (promRuleNo)
                                    {
                                        case PromRuleNo.FI:
                                        case PromRuleNo.FN:
                                        case PromRuleNo.FG:
                                            initRow["discount"] = itemInfoDto.discount;
                                            break;
                                    }

                                    switch (promRuleNo)
                                    {
                                        case PromRuleNo.FN:
                                        case PromRuleNo.MN:
                                        case PromRuleNo.FR:
                                        case PromRuleNo.FS:
                                        case PromRuleNo.MP:
                                        case PromRuleNo.FQ:
                                            initRow["full_amt"] = itemInfoDto.full_amt;
                                            break;
                                    }

                                    switch (promRuleNo)
                                    {
                                        case PromRuleNo.FG:
                                        case PromRuleNo.FK:
                                        case PromRuleNo.FM:
                                        case PromRuleNo.FO:
                                        case PromRuleNo.FP:
                                        case PromRuleNo.FY:
                                        case PromRuleNo.FT:
                                        case PromRuleNo.MX:
                                        case PromRuleNo.MY:
                                            initRow["full_qty"] = itemInfoDto.full_qty;
                                            break;
                                    }

                                    switch (promRuleNo)
                                    {
                                        case PromRuleNo.FJ:
                                        case PromRuleNo.FK:
                                        case PromRuleNo.FL:
                                        case PromRuleNo.FM:
                                            initRow["spec_price"] = itemInfoDto.spec_price;
                                            break;
                                    }

                                    if (promRuleNo == PromRuleNo.FJ || promRuleNo == PromRuleNo.FP)
                                    {
                                        initRow["limit_qty"] = itemInfoDto.limit_qty;
                                    }

                                    if (promRuleNo == PromRuleNo.FM)
                                    {
                                        initRow["group_no"] = itemInfoDto.group_no;
                                    }

                                    if (promRuleNo == PromRuleNo.FO)
                                    {
                                        initRow["pay_amt"] = itemInfoDto.pay_amt;
                                    }

                                    if (promRuleNo == PromRuleNo.MN)
                                    {
                                        initRow["send_amt"] = itemInfoDto.send_amt;
                                    }

                                    if (promRuleNo == PromRuleNo.FR || promRuleNo == PromRuleNo.FY)
                                    {
                                        initRow["reduce_amt"] = itemInfoDto.reduce_amt;
                                    }

                                    switch (promRuleNo)
                                    {
                                        case PromRuleNo.FS:
                                        case PromRuleNo.MX:
                                        case PromRuleNo.MY:
                                            initRow["add_amt"] = itemInfoDto.add_amt;
                                            break;
                                    }

                                    if (promRuleNo == PromRuleNo.FP)
                                    {
                                        initRow["limit_amt"] = itemInfoDto.limit_amt;
                                    }
                                    // For these rule codes each imported row gets a sequential
                                    // row_id. hidtxtSelectsRowID holds the last ID issued. If it
                                    // holds "4", this row gets 5 and the box becomes "5", so the
                                    // next row gets 6. When the box is empty, numbering starts
                                    // from Get_gvlistCol(null) + 1.
                                    if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FG" || MasterModel.rule_no == "FT" || MasterModel.rule_no == "FH" || MasterModel.rule_no == "FC" || MasterModel.rule_no == "FP")
                                    {
                                        string gridListRowID = this.hidtxtSelectsRowID.Text;
                                        int currentNewRowID = 0;
                                        if (string.IsNullOrEmpty(gridListRowID) || gridListRowID == "")
                                        {
                                            currentNewRowID = this.Get_gvlistCol(null) + 1;
                                        }
                                        else
                                        {
                                            currentNewRowID = SIString.TryInt(gridListRowID) + 1;
                                        }
                                        this.hidtxtSelectsRowID.Text = currentNewRowID.ToString();

                                        initRow["row_id"] = currentNewRowID;
                                    }
                                    // The row is added to the grid's DataTable even if a later
                                    // step fails, since the table itself holds the grid data.
                                    gvList.DtSource.Rows.Add(initRow);
                                }
                            }
                            DataTable dataTable = gvList.DtSource;
                            // Removes every row with a blank item_no. Setting i to -1 restarts the
                            // scan at index 0 after the loop increment, because removing a row
                            // shifts the later rows down.
                            for (int i = 0; i < dataTable.Rows.Count; i++)
                            {
                                if (dataTable.Rows[i]["item_no"].ToString().Trim() == "")
                                {
                                    dataTable.Rows.RemoveAt(i);
                                    i = -1;
                                }
                            }
                            // Pads the grid back to one full page with blank rows. With 7 data
                            // rows and a PageSize of 10, 3 blanks are added. At or above PageSize
                            // none are added.
                            int row = dataTable.Rows.Count;
                            for (int i = 0; i < gvList.PageSize - row; i++)
                            {
                                dataTable.Rows.Add(dataTable.NewRow());
                            }
                            gvList.DtSource = dataTable;
                            // Rebinding shows the new rows. The startup script then calls the
                            // client function gvListFocus after the page loads.
                            gvList.DataTableBing();
                            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "gvListFocusKey", "gvListFocus();", true);
                        }
                    }
                    else if (upType == PromUploadType.SendItemNo)
                    {
                        // Without a gift grid table there is nowhere to put rows, so the import
                        // stops without an alert.
                        if (this.gvSend.DtSource == null)
                        {
                            return;
                        }
                        if (gvSend.DtSource.Rows.Count > 0)
                        {
                            // For range "A" with rule FI, FN or FG the trailing blank row is kept.
                            // Otherwise it is dropped so that new rows follow the data. The test
                            // is a substring match on "FI/FN/FG".
                            if (!(MasterModel.range_flag == "A" && "FI/FN/FG".Contains(MasterModel.rule_no)))
                            {
                                if (SIString.TryStr(gvSend.DtSource.Rows[gvSend.DtSource.Rows.Count - 1]["item_no"]).Trim() == String.Empty)
                                {
                                    gvSend.DtSource.Rows.RemoveAt(gvSend.DtSource.Rows.Count - 1);
                                }
                            }
                        }
                        // FS and FP are remapped to a gift rule code that depends on range_flag.
                        // For example, range "I" turns FS into HM and FP into HO. Other codes pass
                        // through unchanged and must already be gift rule codes to pass the check
                        // below.
                        if (MasterModel.range_flag == "A")
                        {
                            switch (promRuleNo)
                            {
                                case PromRuleNo.FS:
                                    promRuleNo = PromRuleNo.HN;
                                    break;
                                case PromRuleNo.FP:
                                    promRuleNo = PromRuleNo.HP;
                                    break;
                            }
                        }

                        if (MasterModel.range_flag == "I")
                        {
                            switch (promRuleNo)
                            {
                                case PromRuleNo.FS:
                                    promRuleNo = PromRuleNo.HM;
                                    break;
                                case PromRuleNo.FP:
                                    promRuleNo = PromRuleNo.HO;
                                    break;
                            }
                        }

                        if (MasterModel.range_flag == "C")
                        {
                            switch (promRuleNo)
                            {
                                case PromRuleNo.FS:
                                    promRuleNo = PromRuleNo.MB;
                                    break;
                                case PromRuleNo.FP:
                                    promRuleNo = PromRuleNo.HC;
                                    break;
                            }
                        }

                        if (MasterModel.range_flag == "B")
                        {
                            switch (promRuleNo)
                            {
                                case PromRuleNo.FS:
                                    promRuleNo = PromRuleNo.MF;
                                    break;
                                case PromRuleNo.FP:
                                    promRuleNo = PromRuleNo.MD;
                                    break;
                            }
                        }

                        if (MasterModel.range_flag == "W")
                        {
                            switch (promRuleNo)
                            {
                                case PromRuleNo.FS:
                                    promRuleNo = PromRuleNo.XC;
                                    break;
                                case PromRuleNo.FP:
                                    promRuleNo = PromRuleNo.XD;
                                    break;
                            }
                        }

                        if (MasterModel.range_flag == "O")
                        {
                            switch (promRuleNo)
                            {
                                case PromRuleNo.FS:
                                    promRuleNo = PromRuleNo.MG;
                                    break;
                                case PromRuleNo.FP:
                                    promRuleNo = PromRuleNo.HH;
                                    break;
                            }
                        }

                        // Only these gift rule codes can be imported into gvSend.
                        List<PromRuleNo> sendRuleNoList = new List<PromRuleNo>();
                        sendRuleNoList.AddRange(new PromRuleNo[] { PromRuleNo.HM, PromRuleNo.HN, PromRuleNo.HP, PromRuleNo.HO, PromRuleNo.MB, PromRuleNo.MD, PromRuleNo.MF, PromRuleNo.HC, PromRuleNo.MG, PromRuleNo.HH, PromRuleNo.XC, PromRuleNo.XD });

                        if (!sendRuleNoList.Contains(promRuleNo))
                        {
                            // The alert names the code after remapping, so it can differ from
                            // MasterModel.rule_no.
                            Alert(string.Format("{0}不能导入！", promRuleNo.ToString()), this.Page);
                            return;
                        }

                        // Items are looked up under the gift rule code, not the main rule code.
                        itemArray = ImportDataToDTO(arrayList, promRuleNo, upType, out noInItemLst, out noStutsItemLst);
                        // For FI, FN and FG, every imported gift row is tied to the main-grid row
                        // selected in hidtxtSelectsGvlistRowID.
                        int currentGridRowID = SIString.TryInt(this.hidtxtSelectsGvlistRowID.Text);
                        for (int k = 0; k < itemArray.Count; k++)
                        {
                            PromImportItemDTO itemInfoDto = itemArray[k];
                            DataRow initRow = null;
                            if (itemInfoDto != null)
                            {
                                initRow = gvSend.DtSource.NewRow();
                                initRow["item_no"] = SIString.TryStr(itemInfoDto.item_no);
                                initRow["item_name"] = SIString.TryStr(itemInfoDto.item_name);
                                initRow["unit_no"] = SIString.TryStr(itemInfoDto.unit_no);
                                initRow["in_price"] = Convert.ToDecimal(itemInfoDto.in_price).ToString(GVar.PriceFormat);
                                initRow["sale_price"] = Convert.ToDecimal(itemInfoDto.sale_price).ToString(GVar.PriceFormat);
                                // Quantity is formatted with NumberFormat, while the prices use
                                // PriceFormat.
                                initRow["qty"] = Convert.ToDecimal(itemInfoDto.qty).ToString(GVar.NumberFormat);
                                if (MasterModel.rule_no == "FI" || MasterModel.rule_no == "FN" || MasterModel.rule_no == "FG")
                                {
                                    initRow["row_id"] = currentGridRowID;
                                }
                            }
                            // Null DTOs leave initRow null, so they are skipped and not added as
                            // empty rows.
                            if (initRow != null)
                            {
                                gvSend.DtSource.Rows.Add(initRow);
                            }
                        }

                        // Drops rows with a blank item_no, which includes padding rows kept
                        // earlier.
                        if (gvSend.DtSource != null && gvSend.DtSource.Rows.Count > 0)
                        {
                            for (int i = 0; i < gvSend.DtSource.Rows.Count; i++)
                            {
                                if (SIString.TryStr(gvSend.DtSource.Rows[i]["item_no"]).Trim() == String.Empty)
                                {
                                    gvSend.DtSource.Rows.Remove(gvSend.DtSource.Rows[i]);
                                }
                            }
                        }

                        // Rebinds gvSend and registers the gvSendFocus client call for after the
                        // page loads.
                        gvSend.DataTableBing();
                        ScriptManager.RegisterStartupScript(Page, Page.GetType(), "gvSendFocusKey", "gvSendFocus();", true);
                    }
                }
                else if (this.hidCurrentPage.Text == "5")
                {
                    //排除商品数据
                    itemArray = ImportExecDataToDTO(arrayList, out noInItemLst, out noStutsItemLst);
                    // The exclusion grid is replaced only when at least one valid item was found.
                    // If every code was rejected, the existing exclusions stay.
                    if (itemArray.Count > 0)
                    {
                        this.GridExcludeItem.DtSource.Clear();
                    }
                    // Each DTO becomes one exclusion row, with the DTO's in_price written to the
                    // "price" column.
                    foreach (PromImportItemDTO itemndo in itemArray)
                    {
                        DataRow newrow = GridExcludeItem.DtSource.NewRow();
                        newrow["item_no"] = itemndo.item_no;
                        newrow["item_name"] = itemndo.item_name;
                        newrow["item_subno"] = itemndo.item_subno;
                        newrow["sale_price"] = itemndo.sale_price;
                        newrow["price"] = itemndo.in_price;
                        newrow["vip_price"] = itemndo.vip_price;

                        GridExcludeItem.DtSource.Rows.Add(newrow);
                        // After each added row, rows with a blank item_no are removed, so padding
                        // rows do not stay between the imported items.
                        if (GridExcludeItem.DtSource != null && GridExcludeItem.DtSource.Rows.Count > 0)
                        {
                            for (int i = 0; i < GridExcludeItem.DtSource.Rows.Count; i++)
                            {
                                if (SIString.TryStr(GridExcludeItem.DtSource.Rows[i]["item_no"]).Trim() == String.Empty)
                                {
                                    GridExcludeItem.DtSource.Rows.Remove(GridExcludeItem.DtSource.Rows[i]);
                                }
                            }
                        }
                    }
                    // Rebinds the exclusion grid. The startup script registered here uses the same
                    // key and function as the gift grid.
                    GridExcludeItem.DataTableBing();
                    ScriptManager.RegisterStartupScript(Page, Page.GetType(), "gvSendFocusKey", "gvSendFocus();", true);
                }

                //阻断提示
                if (noInItemLst.Count > 0)
                {
                    // These alerts only report codes that were left out. Valid rows from the same
                    // file have already been added to the grid.
                    Alert("商品档案中不存在以下商品：" + string.Join(",", noInItemLst.ToArray()), Page);
                }
                if (noStutsItemLst.Count > 0)
                {
                    Alert("以下商品已淘汰或已停购：" + string.Join(",", noStutsItemLst.ToArray()), Page);
                }
            }
            else
            {
                // Reached when the file had no lines before the first blank line.
                Alert("文件为空，请重新导入！", Page);
                return;
            }
        }
        catch (Exception ex)
        {
            // The whole exception, inner exceptions included, is serialized to JSON for the log
            // before it is rethrown.
            string error = JsonConvert.SerializeObject(ex);
            LogHelper.WriteLog("Promotion", error);
            throw ex;
        }
        finally
        {
            // "-".PadLeft(80, '-') writes a line of 80 dashes that separates runs in the log.
            LogHelper.WriteLog("Promotion", "UploadAndImportFile end");
            LogHelper.WriteLog("Promotion", "-".PadLeft(80, '-'));
        }
    }
    /// <summary>
    /// 把TXT文件数据导入到商品DTO
    /// </summary>
    /// <param name="itemArr"></param>
    /// <returns></returns>
    protected List<PromImportItemDTO> ImportExecDataToDTO(ArrayList itemArr, out List<string> NoInItemList, out List<string> NoStutsItemList)
    {
        // Processes rows only when hidCurrentPage is "5" and otherwise returns an empty list. Both
        // out lists are created before anything else, so callers can always read them. The result
        // holds at most one DTO per item code.
        BDItemInfoBll bll = new BDItemInfoBll();
        List<PromImportItemDTO> itemArray = new List<PromImportItemDTO>();
        NoInItemList = new List<string>();
        NoStutsItemList = new List<string>();

        // UploadAndImportFile checks the same branch text before calling, so from there this
        // exception is not raised.
        string pBranchNo = this.txtBranchList.Text.Split('|')[0];
        if (string.IsNullOrEmpty(pBranchNo))
        {
            throw new Exception("请选择分店！");
        }
        if (this.hidCurrentPage.Text == "5")
        {
            for (int indexNo = 0; indexNo < itemArr.Count; indexNo++)
            {
                string itemNo = string.Empty;
                PromImportItemDTO itemDto = new PromImportItemDTO();
                string[] itemArray2 = (string[])itemArr[indexNo];
                // Only the first field of each row is used as the item code. Other columns in the
                // file are ignored for exclusions.
                itemNo = itemArray2 != null && itemArray2.Length > 0 ? itemArray2[0] : "";
                itemNo = SIString.TryStr(itemNo);
                // Blank codes are skipped without being reported in either list.
                if (!string.IsNullOrWhiteSpace(itemNo))
                {
                    // A code for which GetItemNoByKey returns null or empty is reported as not in
                    // the item file and skipped.
                    string itemNoByKey = bll.GetItemNoByKey(itemNo);

                    if (string.IsNullOrEmpty(itemNoByKey))
                    {
                        NoInItemList.Add(itemNo); continue;
                    }

                    // The status check applies only when exactly one status row comes back. A
                    // sale_flag of "1" or "2" puts the code in the list that the caller reports as
                    // retired or purchase-stopped.
                    DataTable Dt = bll.GetItemStatus(itemNo, pBranchNo);
                    if (Dt != null && Dt.Rows.Count == 1)
                    {
                        string saleFlag = Dt.Rows[0]["sale_flag"].ToString().Trim();
                        if (saleFlag == "2" || saleFlag == "1")
                        { NoStutsItemList.Add(itemNo); continue; }
                    }

                    itemDto.item_no = itemNo;
                    BDItemInfoBll bdItemInfoBll = new BDItemInfoBll();
                    // Item details are read for the selected branch. If no row comes back, the
                    // code is dropped without being reported in either list.
                    DataRow drItem = bdItemInfoBll.GetItemInfoForPromote(itemDto.item_no, pBranchNo);
                    if (drItem != null)
                    {
                        itemDto.item_name = SIString.TryStr(drItem["item_name"]);
                        itemDto.item_subno = SIString.TryStr(drItem["item_subno"]);
                        itemDto.unit_no = SIString.TryStr(drItem["unit_no"]);
                        // Prices are normalised with PriceFormat and stored as strings in the DTO.
                        // The caller writes those strings into the grid as they are.
                        itemDto.sale_price = SIString.TryDec(drItem["sale_price"]).ToString(BasePage.GVar.PriceFormat);
                        itemDto.in_price = SIString.TryDec(drItem["price"]).ToString(BasePage.GVar.PriceFormat);
                        itemDto.vip_price = SIString.TryDec(drItem["vip_price"]).ToString(BasePage.GVar.PriceFormat);
                        itemDto.spec_price = SIString.TryDec(SIString.TryDec(itemDto.spec_price).ToString(BasePage.GVar.PriceFormat));

                        // Duplicate codes in the file keep only their first occurrence, although
                        // each duplicate is still looked up.
                        if (!itemArray.Exists(r => r.item_no == itemDto.item_no))
                        {
                            itemArray.Add(itemDto);
                        }
                    }
                }
            }
        }

        return itemArray;
    }
}
