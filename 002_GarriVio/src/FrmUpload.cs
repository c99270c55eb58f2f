/*
 * Moves data in two directions between a handheld counting device on a serial port and the
 * back-office database, through a Windows Forms dialog. On upload, the chosen document type is
 * read from the device into ePos.txt in the application directory through Win32Uility. That
 * comma-separated file is parsed into a DataTable, each scanned code is mapped to an item number,
 * and quantities are summed per item. Rows outside the check-batch scope or without stock
 * management are dropped, and one new sheet is saved through ItemInfoBll.CreateSheet. On download,
 * item, supplier or branch data is written to ePos.txt through AccessBll and then sent to the
 * device. The cmbVersion choice decides which sheet kinds lbSheet offers, and getSheetType turns
 * the lbSheet text into the two-letter code that the upload steps test again and again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GarriVio.Bll;
using GarriVio.Com;
using GarriVio.Mod;

namespace GarriVio
{
    /// <summary>
    /// Holds no data of its own beyond the controls and the two branch flags read on load; each
    /// button handler reads the current selections and GlobalVar settings afresh, so several
    /// uploads or downloads can run in a row on one open form.
    /// </summary>
    public class FrmUpload : FrmParent
    {
        //初始化对象
        private Button btnCancel;
        private Button btnSave;
        private Label label7;
        //业务对象
        private ComboBox cmbVersion;
        private Label label1;
        /// <summary>
        /// Lists the sheet kinds allowed for the chosen document type; its selected text is what
        /// getSheetType maps to the code that is tested during upload and saved with the new sheet.
        /// </summary>
        private ListBox lbSheet;
        /// <summary>
        /// Stock-count batch picker, bound to the rows of BillBll.GetCheckNo with sheet_no as both
        /// display and value; it is shown only for index 0, and the upload and download checks
        /// require a value for the stock-count type.
        /// </summary>
        private ComboBox cbbCheckNo;
        private Label lblCheckNo;

        private Button btnDown;
        /// <summary>
        /// Single status line; each step overwrites it, so when several rows are dropped only the
        /// last drop message stays visible.
        /// </summary>
        private Label lblMessage;
        /// <summary>
        /// trade_type of the current branch, taken from the first row of BillBll.GetBranchType; it
        /// stays empty if no row came back. The value "8" hides the purchase receipt and purchase
        /// return entries and blocks the supplier type.
        /// </summary>
        private string branchType = "";
        /// <summary>
        /// Read together with branchType; "0" blocks the supplier document type on upload and
        /// download, while an empty value (no row returned) does not block it.
        /// </summary>
        private string isSupVisible = "";
        private IContainer components = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmUpload()
        {
            // Builds the controls and wires their events, including Load, so the branch flags are
            // filled when the form is first shown.
            InitializeComponent();
        }
        /// <summary>
        /// 界面加载
        /// </summary>
        private void FrmVersionSetup_Load(object sender, EventArgs e)
        {
            // Any exception here, such as one from the database read, is shown in a message box,
            // and the form stays open with whatever was set before the failure.
            try
            {
                // The branch number is trimmed before the lookup, and only the first returned row
                // is used.
                DataTable dt = BillBll.GetBranchType(GlobalVar.BranchNo.Trim());
                if (dt.Rows.Count > 0)
                {
                    branchType = dt.Rows[0]["trade_type"].ToString();
                    isSupVisible = dt.Rows[0]["isSupVisible"].ToString();
                }
                // The combo starts with no selection, so setting index 0 raises
                // SelectedIndexChanged. That fills lbSheet and binds the batch list before the
                // entries below are removed.
                cmbVersion.SelectedIndex = 0;
                // Device types other than the two 3700 values are offered only the three document
                // types, so the supplier, branch and item entries are removed; the 3700 types keep
                // them and get their own window title.
                if (GlobalVar.SXpdType != "SX3700" && GlobalVar.SXpdType != "SX3700+")
                {
                    cmbVersion.Items.Remove("机构");
                    cmbVersion.Items.Remove("商品");
                    if(cmbVersion.Items.Contains("供应商")) cmbVersion.Items.Remove("供应商");
                }
                else {
                    this.Text = "思迅3700盘点机数据转换服务";
                }
            }
            catch (Exception ex)
            { MessageBox.Show("加载设置信息出错：" + ex.Message, GlobalVar.AppTitle); }
        }
        /// <summary>
        /// 版本类型选择事件
        /// </summary>
        private void cmbVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every selection starts by hiding the batch controls and clearing the sheet list, so
            // the supplier, branch and item modes (indices 3 to 5) end with an empty list and no
            // batch picker.
            lblCheckNo.Visible = false;
            cbbCheckNo.Visible = false;
            lbSheet.Items.Clear();
            switch (cmbVersion.SelectedIndex)
            {
                case 0://库存
                    lbSheet.Items.Add("存货盘点单");
                    lblCheckNo.Visible = true;
                    cbbCheckNo.Visible = true;
                    cbbCheckNo.DisplayMember = "sheet_no";
                    cbbCheckNo.ValueMember = "sheet_no";
                    // DataSource is assigned after DisplayMember and ValueMember, so the combo
                    // shows and returns sheet_no from the start; the batch list is reloaded from
                    // GlobalVar.Stock_no on every switch to this mode.
                    cbbCheckNo.DataSource = BillBll.GetCheckNo(GlobalVar.Stock_no).DefaultView;
                    break;
                case 1://入库
                    // The purchase order entry appears only when the trimmed branch number is
                    // exactly "0000"; the if has no braces and covers just the next line.
                    if (GlobalVar.BranchNo.Trim() == "0000")
                    lbSheet.Items.Add("采购订单");
                    // Branches whose trade_type is "8" do not get the purchase receipt entry; the
                    // same test hides the purchase return entry in the outbound case.
                    if (branchType != "8")
                        lbSheet.Items.Add("采购收货单");

                    lbSheet.Items.Add("批发退货单");
                    lbSheet.Items.Add("直调入库单");
                    break;
                case 2://出库
                    lbSheet.Items.Add("批发订单");
                    lbSheet.Items.Add("批发销售单");
                    if (branchType != "8")
                        lbSheet.Items.Add("采购退货单");
                    lbSheet.Items.Add("直调出库单");
                    break;
            }
            // The first sheet kind is preselected so getSheetType has a value without the user
            // clicking the list; the message is cleared so an old result does not linger.
            if (lbSheet.Items.Count > 0)
            {
                lbSheet.SelectedIndex = 0;
            }
            lblMessage.Text = "";
        }

        /// <summary>
        /// Upload button; all checks and the device read live in readData1.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            readData1();
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The button's DialogResult already closes a modal form; the explicit Close also ends
            // the form when it is shown modeless.
            Close();
        }

        // 由于长飞的非读取COM端口的参数不起作用，因此增加代码在读取时批量改波特率并读取，如果读不成功则不要上传
        protected void readData1()
        {
            // The upload runs in order: validate the selections, read the device into ePos.txt
            // with of_read_data_from_longfly1, make sure the file exists, then hand over to
            // UploadData. Any early exit leaves a reason in lblMessage or a message box, and
            // nothing is saved. An empty stock number stops here before any device access.
            if (GlobalVar.Stock_no == "")
            {
                lblMessage.Text = "当前机构不能为空！";
                return;
            }
            // The batch is only required for the stock-count type. SIString.TryStr gets "" as its
            // second argument and its result is compared with "", so an unselected or unbound
            // combo counts as missing.
            if (cmbVersion.Text.ToString() == "库存盘点单")
            {
                if (SIString.TryStr(cbbCheckNo.SelectedValue, "") == "")
                {
                    lblMessage.Text = "请选择盘点批次！";
                    return;
                }
            }
            else if (cmbVersion.Text.Trim() == "供应商")
            {
                // Supplier permission check. If it passes, the switch below still reaches its
                // default case and ends with the no-data message, since only the three document
                // types start a device read.
                if (branchType == "8" || isSupVisible == "0")
                {
                    lblMessage.Text = "机构[" + GlobalVar.BranchNo + "]没有查看供应商的权限！";
                    return;
                }
            }

            string new_filePath; // 新文件的路径
            // Drops the first three characters of the configured port, so "COM3" becomes "3". A
            // setting shorter than three characters makes Substring throw, and an empty remainder
            // is turned into port 1 by of_read_data_from_longfly1.
            string com = GlobalVar.SXpdCOM.Substring(3);
            // Baud rate and unit number are parsed strictly: a blank or non-numeric setting throws
            // here, and nothing in readData1 or btnSave_Click catches it.
            long baud = long.Parse(GlobalVar.SXpdBT.Trim());
            int newsn = int.Parse(GlobalVar.SXpdNum.Trim());
            bool isAllowSubNo = GlobalVar.AllowSubNo.Trim() == "1" ? true : false;
            bool ret = false;
            // Maps the document type to the label that of_read_data_from_longfly1 turns into a
            // device read command; only these three types can be uploaded.
            switch (cmbVersion.Text.ToString())
            { 
                case "库存盘点单":
                    ret = of_read_data_from_longfly1("库存盘点", com, baud, newsn, out new_filePath);
                    break;
                case "入库单":
                    ret = of_read_data_from_longfly1("入库盘点", com, baud, newsn, out new_filePath);
                    break;
                case "出库单":
                    ret = of_read_data_from_longfly1("出库盘点", com, baud, newsn, out new_filePath);
                    break;
                default:
                    lblMessage.Text = "没有数据需要上传！";
                    ret = false;
                    break;
            }
            // A failed read has already shown its own message box, so nothing is added here.
            if (!ret) return;
            // The read only counts if the data file is present in the application directory; a
            // transfer that reported success but left no file ends with the no-data message.
            if (!File.Exists(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "ePos.txt"))
            {
                lblMessage.Text = "没有数据需要上传！";
                return;
            }
            UploadData();
        }
        /// <summary>
        /// 上传资料
        /// </summary>
        private void UploadData()
        {
            // Turns ePos.txt into one saved sheet. For 3700 devices the user first picks one
            // source sheet and its supplier. Each code is then resolved to an item number,
            // quantities are summed into dt, and rows outside the batch scope or without stock
            // management are dropped. The sheet is saved with CreateSheet, and the file is deleted
            // on success. Each stage works on the table the previous one left, so reordering them
            // changes which rows are saved. AllowSubNo "1" makes the first lookup a sub-code
            // search that also passes the scanned item name.
            bool isAllowSubNo = GlobalVar.AllowSubNo.Trim() == "1" ? true : false;
            //读取数据
            DataTable dtImport = new DataTable();
            string i_g_code = "";
            // The column list follows the device type. Quantity and code columns are later found
            // by name behind IndexOf guards, while 商品名称 and, in the 3700 step, 单号 and 供应商编码 are
            // read directly and must exist. With any other device type the table gets no columns.
            if (GlobalVar.SXpdType == "SX3500")
            {
                dtImport.Columns.Add("商品编码", typeof(string));
                dtImport.Columns.Add("商品名称", typeof(string));
                dtImport.Columns.Add("商品单位", typeof(string));
                dtImport.Columns.Add("盘点标记", typeof(string));
                dtImport.Columns.Add("盘点数量", typeof(decimal));
                dtImport.Columns.Add("参考数量", typeof(decimal));
                dtImport.Columns.Add("单据标志", typeof(decimal));
                dtImport.Columns.Add("进价", typeof(decimal));
                dtImport.Columns.Add("销价", typeof(decimal));
            }
            else if(GlobalVar.SXpdType=="SX3700")
            {
                // The 3700 layout puts the source sheet number and the supplier code in front; the
                // supplier step below reads both.
                dtImport.Columns.Add("单号", typeof(string));
                dtImport.Columns.Add("供应商编码", typeof(string));
                dtImport.Columns.Add("商品编码", typeof(string));
                dtImport.Columns.Add("商品名称", typeof(string));
                dtImport.Columns.Add("编码类型", typeof(int));
                dtImport.Columns.Add("商品单位", typeof(string));
                dtImport.Columns.Add("盘点标记", typeof(string));
                dtImport.Columns.Add("盘点数量", typeof(decimal));
                dtImport.Columns.Add("参考数量", typeof(decimal));
                dtImport.Columns.Add("单据标志", typeof(int));
                dtImport.Columns.Add("进价", typeof(decimal));
                dtImport.Columns.Add("销价", typeof(decimal));
            }
            else if (GlobalVar.SXpdType == "SX3700+")
            {
                dtImport.Columns.Add("单号", typeof(string));
                dtImport.Columns.Add("供应商编码", typeof(string));
                dtImport.Columns.Add("商品编码", typeof(string));
                dtImport.Columns.Add("自编码", typeof(string));
                dtImport.Columns.Add("商品名称", typeof(string));
                dtImport.Columns.Add("编码类型", typeof(int));
                dtImport.Columns.Add("商品单位", typeof(string));
                dtImport.Columns.Add("盘点标记", typeof(string));
                dtImport.Columns.Add("盘点数量", typeof(decimal));
                dtImport.Columns.Add("参考数量", typeof(decimal));
                dtImport.Columns.Add("单据标志", typeof(int));
                dtImport.Columns.Add("进价", typeof(decimal));
                dtImport.Columns.Add("销价", typeof(decimal));
            }
            // Fills dtImport from ePos.txt, split on commas, into the columns defined above.
            DBFUility.GetTextData(dtImport, "ePos.txt", ",");

            //建立供应商
            if ((GlobalVar.SXpdType == "SX3700" && "DI/RI/PI/PO".IndexOf(getSheetType()) >= 0)
                || (GlobalVar.SXpdType == "SX3700+" && "DI/RI/PI/PO".IndexOf(getSheetType()) >= 0))
            {
                // tmpDt holds one row per distinct sheet number, with its supplier and the sheet
                // kind name, as input for FrmSelectSheet.
                DataTable tmpDt = new DataTable();
                tmpDt.Columns.Add("sheetNo",typeof(string));
                tmpDt.Columns.Add("suNo", typeof(string));
                tmpDt.Columns.Add("sheetType", typeof(string));
                for (int i = 0; i < dtImport.Rows.Count; i++)
                {
                    string sheetNo = SIString.TryStr(dtImport.Rows[i]["单号"]).Trim();
                    string suNo = SIString.TryStr(dtImport.Rows[i]["供应商编码"]).Trim();
                    string sheetPrefix = "";
                    // Rows without a sheet number cannot be tied to a source sheet and are
                    // skipped.
                    if (string.IsNullOrEmpty(sheetNo)) { continue; }
                    sheetPrefix = sheetNo.Substring(0, 1);
                    DataRow tmpRow = tmpDt.NewRow();
                    if (tmpDt.Rows.Count > 0)
                    {
                        // Quotes are doubled so a sheet number containing an apostrophe does not
                        // break the filter expression. The first row seen for a sheet fixes its
                        // supplier code, and later rows of the same sheet are ignored.
                        DataRow[] tmpRows = tmpDt.Select(" sheetNo='" + sheetNo.Replace("'", "''") + "'");
                        if (tmpRows.Length > 0)
                        {
                            //已存在该单号
                            continue;
                        }
                    }
                    // Sheets whose number starts with "M" are offered for DI and RI, and those
                    // starting with "P" for PI and PO; any other prefix is left out. Example: with
                    // a purchase receipt selected, rows P001, P001 and M002 give one entry, P001.
                    if (sheetPrefix == "M" && "DI/RI".IndexOf(getSheetType()) >= 0)
                    {
                        tmpRow["sheetNo"] = sheetNo;
                        tmpRow["suNo"] = suNo;
                        tmpRow["sheetType"] = lbSheet.Text.ToString();
                        tmpDt.Rows.Add(tmpRow);
                    }
                    else if (sheetPrefix == "P" && "PI/PO".IndexOf(getSheetType()) >= 0)
                    {
                        tmpRow["sheetNo"] = sheetNo;
                        tmpRow["suNo"] = suNo;
                        tmpRow["sheetType"] = lbSheet.Text.ToString();
                        tmpDt.Rows.Add(tmpRow);
                    }
                }
                // No matching source sheet means there is nothing to upload, and the device data
                // is left untouched in ePos.txt.
                if (tmpDt == null || tmpDt.Rows.Count <= 0)
                {
                    lblMessage.Text = "没有数据需要上传！";
                    return;
                }
                ////选择单据
                FrmSelectSheet frmSelect = new FrmSelectSheet(getSheetType());
                frmSelect.SheetDt = tmpDt;
                frmSelect.ShowDialog();
                if (frmSelect.SNo == null || frmSelect.SNo == "")
                {
                    return;
                }
                // Keeps only the rows of the chosen sheet by deleting every row whose 单号 differs.
                // The matches are collected by Select first and then removed one by one, so the
                // filter never runs over a table being changed.
                DataRow[] tmpRow2 = dtImport.Select(" 单号<>'" + frmSelect.SNo.Replace("'", "''") + "'");
                for (int i = 0; i < tmpRow2.Length; i++)
                {
                    dtImport.Rows.Remove(tmpRow2[i]);
                }
                // The supplier code saved with the new sheet comes from the first remaining row;
                // if no row is left, i_g_code stays empty.
                if (dtImport.Rows.Count > 0) { 
                      i_g_code  = dtImport.Rows[0]["供应商编码"].ToString().Trim();
                }
                
            }
            //建立整理计算后的数据

            ItemInfoBll bll = new ItemInfoBll();
            // dt is the upload table: one row per item number (per catalogue barcode in the
            // clothing path), holding the summed counted quantity and the summed difference
            // between counted and reference quantity.
            DataTable dt = new DataTable();
            dt.Columns.Add("item_no", typeof(string));
            dt.Columns.Add("item_barcode", typeof(string));
            dt.Columns.Add("qty", typeof(decimal));
            dt.Columns.Add("stockqty", typeof(decimal));
            // For each row, the quantity, reference quantity and code are read, the code is
            // resolved, and the result is added to dt. decimal.Parse throws on an empty or
            // non-numeric field, which stops the whole upload, and nothing in this form catches
            // it.
            for (int i = 0; i < dtImport.Rows.Count; i++)
            {
                decimal iqty = new decimal(0);
                string barcode = "";
                // When both the pd_nqty and 盘点数量 columns exist, the second assignment wins; the
                // same holds for item_no and 商品编码 below.
                if (!(dtImport.Columns.IndexOf("pd_nqty") < 0)) iqty = decimal.Parse(dtImport.Rows[i]["pd_nqty"].ToString());
                if (!(dtImport.Columns.IndexOf("盘点数量") < 0)) iqty = decimal.Parse(dtImport.Rows[i]["盘点数量"].ToString());
                decimal iqty1 = new decimal(0);
                if (!(dtImport.Columns.IndexOf("参考数量") < 0)) iqty1 = decimal.Parse(dtImport.Rows[i]["参考数量"].ToString());
                string barcode1 = "";
                if (!(dtImport.Columns.IndexOf("item_no") < 0)) barcode1 = SIString.TryStr(dtImport.Rows[i]["item_no"]).Trim();
                if (!(dtImport.Columns.IndexOf("商品编码") < 0)) barcode1 = SIString.TryStr(dtImport.Rows[i]["商品编码"]).Trim();

                // The lookup only runs for a nonzero quantity and a nonblank code, so
                // zero-quantity rows make no database calls.
                if (iqty != new decimal(0) && barcode1.Trim().Length > 0)
                {
                    // For every version except the clothing one, the scanned code is tried first
                    // as a sub-code (with the item name) or as an item number, then as a barcode,
                    // and replaced by the item number found. The clothing version looks up by
                    // barcode only and keeps both the barcode and the item number.
                    DataTable dtItem=null;
                    //如果不是思迅eShop服装管理系统，则查询条件没有，继续查条码名称和条码
                    if (!GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                    {
                        
                        // The sub-code query key is "item_subno&" followed by the trimmed item
                        // name from the file, so GetItemNo receives the name together with the
                        // scanned code.
                        if (isAllowSubNo)//名称条码，子条码
                        {
                            //按次序先查子条码，再查名称关联子条码
                            dtItem = ItemInfoBll.GetItemNo("item_subno&" + SIString.TryStr(dtImport.Rows[i]["商品名称"]).Trim(), barcode1);
                        }
                        else
                        {
                            dtItem = ItemInfoBll.GetItemNo("item_no", barcode1);
                        }

                        // A null result and an empty table both fall through to the barcode
                        // lookup.
                        if (dtItem==null || dtItem.Rows.Count == 0)
                        {
                            dtItem = ItemInfoBll.GetItemNo("item_barcode", barcode1);
                        }
                        
                        //如果商品编码和商品条码和自编码在系统中找不到则不取
                        if (dtItem != null && dtItem.Rows.Count > 0)
                        {
                            // From here on barcode1 holds the database item number, so rows
                            // scanned under a barcode and under the item number merge into one dt
                            // row.
                            barcode1 = SIString.TryStr(dtItem.Rows[0]["item_no"]);
                        }
                        else
                        {
                            // An unknown code is written to the log with its quantity, and zeroing
                            // the quantity keeps the row out of dt.
                            Gfunc.WriteLog("单据中商品[" + barcode1.Trim() + "]不存在,数量为："+iqty+",系统将不上传该记录！");
                            iqty = new decimal(0);
                        }
                    }
                    else
                    {
                        // Clothing path: an unknown barcode skips the row at once with continue.
                        dtItem = ItemInfoBll.GetItemNo("item_barcode", barcode1);
                        if (dtItem == null || dtItem.Rows.Count <= 0)
                        {
                            iqty = new decimal(0);
                            continue;
                        }
                        else { 
                            // barcode keeps the catalogue barcode, which is the summing key in
                            // this path.
                            barcode = SIString.TryStr(dtItem.Rows[0]["item_barcode"]);
                            barcode1 = SIString.TryStr(dtItem.Rows[0]["item_no"]);
                        }
                        
                    }
                }
                // Only positive quantities are summed; a negative count passes the lookup above
                // but is dropped here.
                if (iqty > new decimal(0) && barcode1.Trim().Length > 0)
                {
                    //如果不是思迅eShop服装管理系统，则查询条件没有，继续查条码名称和条码
                    if (!GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                    {
                
                        //相同条码进行累加
                        DataRow[] drs = dt.Select(" item_no='" + barcode1.Replace("'", "''") + "'");
                        // Same item number again: the counted quantity is added to qty, and
                        // counted minus reference to stockqty. Example: rows (qty 3, ref 5) and
                        // (qty 2, ref 0) for one item give qty 5 and stockqty (3-5)+(2-0) = 0.
                        if (drs.Length > 0)
                        {
                            drs[0]["qty"] = SIString.TryDec(drs[0]["qty"]) + iqty;
                            drs[0]["stockqty"] = SIString.TryDec(drs[0]["stockqty"]) + iqty-iqty1;
                        }
                        else
                        {
                            DataRow dr = dt.NewRow();
                            dr["item_no"] = barcode1;// 单据上只传商品编码
                            // In this path item_barcode is also set to the item number, not to a
                            // scanned barcode.
                            dr["item_barcode"] = barcode1;
                            dr["qty"] = iqty;
                            dr["stockqty"] = iqty - iqty1;
                            dt.Rows.Add(dr);
                        }
                   }
                    else
                    {
                        //相同条码进行累加
                        DataRow[] drs = dt.Select(" item_barcode='" + barcode.Replace("'", "''") + "'");
                        // The clothing path sums by catalogue barcode, so two barcodes of one item
                        // number give two dt rows.
                        if (drs.Length > 0)
                        {
                            drs[0]["qty"] = SIString.TryDec(drs[0]["qty"]) + iqty;
                            drs[0]["stockqty"] = SIString.TryDec(drs[0]["stockqty"]) + iqty - iqty1;
                        }
                        else
                        {
                            DataRow dr = dt.NewRow();
                            dr["item_no"] = barcode1;
                            dr["item_barcode"] = barcode;
                            dr["qty"] = iqty;
                            dr["stockqty"] = iqty - iqty1;
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            // If nothing resolved, the method stops before any batch or stock queries, and
            // ePos.txt stays in place.
            if (!(dt.Rows.Count > 0))
            {
                lblMessage.Text = "没有数据需要上传！";
                return;
            }
            // The code from getSheetType is the base. For stock counts the batch number is
            // appended after "#", so batch B1 gives "CR#B1", and this combined value is what
            // CreateSheet receives.
            string sheetType = getSheetType();
            //保存数据
            if (sheetType.Trim() == "CR")
            {
                sheetType = sheetType + "#" + cbbCheckNo.SelectedValue.ToString().Trim();
                // checkInfo describes the selected batch: Oper_range picks which lookup
                // (getItemCls, getItemBrand or getItemCounter) supplies the code to test, and
                // Check_cls holds the allowed codes passed to isExistsEqual.
                t_im_check_init checkInfo = BillBll.GetCheckInfoByVoucherNo(cbbCheckNo.SelectedValue.ToString().Trim());

                string cls = string.Empty;
                // Oper_range "2" tests the getItemCls result of each item, except in the clothing
                // version, where no test is made for this range.
                if (checkInfo.Oper_range == "2")
                {
                    if (!GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                    {
                        // The loop walks backwards so removing a row does not shift rows not yet
                        // visited.
                        for (int i = dt.Rows.Count - 1; i >= 0; i--)
                        {

                            cls = BillBll.getItemCls(dt.Rows[i]["item_no"].ToString().Trim());

                            // The row to delete is found again by item number; in this
                            // non-clothing path dt has one row per item number, so the match is
                            // row i.
                            DataRow[] arr = dt.Select(" item_no = '" + dt.Rows[i]["item_no"].ToString().Trim().Replace("'", "''") + "'");

                            if (!isExistsEqual(checkInfo.Check_cls.Trim(), cls))
                            {
                                lblMessage.Text = "盘点单中商品[" + dt.Rows[i]["item_no"].ToString().Trim() + "]不属于本次盘点类别["
                                    + checkInfo.Check_cls + "]范围,系统将不上传该记录！";
                                dt.Rows.Remove(arr[0]);
                            }

                        }
                    }
                }
                // Oper_range "3" tests the getItemBrand result and applies to every version.
                if (checkInfo.Oper_range == "3")
                {
                    for (int i = dt.Rows.Count - 1; i >= 0; i--)
                    {

                        cls = BillBll.getItemBrand(dt.Rows[i]["item_no"].ToString().Trim());

                        DataRow[] arr = dt.Select(" item_no = '" + dt.Rows[i]["item_no"].ToString().Trim().Replace("'", "''") + "'");

                        if (!isExistsEqual(checkInfo.Check_cls.Trim(), cls))
                        {
                            lblMessage.Text = "盘点单中商品[" + dt.Rows[i]["item_no"].ToString().Trim() + "]不属于本次盘点品牌["
                                + checkInfo.Check_cls + "]范围,系统将不上传该记录！";
                            dt.Rows.Remove(arr[0]);
                        }

                    }
                }

                // Oper_range "4" tests the getItemCounter result only in the clothing version;
                // other versions keep every row for this range.
                if (checkInfo.Oper_range == "4")
                {
                    //如果是服装系统
                    if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4")) {
                        for (int i = dt.Rows.Count - 1; i >= 0; i--)
                        {

                            cls = BillBll.getItemCounter(dt.Rows[i]["item_no"].ToString().Trim());

                            DataRow[] arr = dt.Select(" item_no = '" + dt.Rows[i]["item_no"].ToString().Trim().Replace("'", "''") + "'");

                            if (!isExistsEqual(checkInfo.Check_cls.Trim(), cls))
                            {
                                lblMessage.Text = "盘点单中商品[" + dt.Rows[i]["item_no"].ToString().Trim() + "]不属于本次盘点柜组["
                                    + checkInfo.Check_cls + "]范围,系统将不上传该记录！";
                                dt.Rows.Remove(arr[0]);
                            }

                        }
                    }
                    
                }
            }
            // Sheet types other than RI, SO and SS keep only items that ValidaItemStock accepts.
            // getSheetType is called again here, so stock counts are tested as plain "CR", not as
            // the combined value.
            if ("RI/SO/SS".IndexOf(getSheetType()) < 0)
            {
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {

                    bool isExist = BillBll.ValidaItemStock(dt.Rows[i]["item_no"].ToString().Trim());

                    DataRow[] arr = dt.Select(" item_no = '" + dt.Rows[i]["item_no"].ToString().Trim().Replace("'", "''") + "'");

                    if (!isExist)
                    {
                        lblMessage.Text = "单据中商品[" + dt.Rows[i]["item_no"].ToString().Trim() + "]不管理库存,系统将不上传该记录！";
                        dt.Rows.Remove(arr[0]);
                    }

                }
            }

            string newSheetNo = "";
            // CreateSheet receives the sheet code (with the batch for stock counts), the stock
            // number, the supplier code from the 3700 step or an empty string, and dt, and returns
            // the new sheet number through ref. ePos.txt is deleted only on success; on failure
            // the file stays and this form adds no message.
            if (ItemInfoBll.CreateSheet(sheetType, GlobalVar.Stock_no, i_g_code, dt, ref newSheetNo))
            {
                File.Delete(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "ePos.txt");
                // The count is taken after all filtering, so it is the number of rows actually
                // sent.
                lblMessage.Text = "上传成功! 单号为[" + newSheetNo + "] 共上传 " + dt.Rows.Count.ToString() + " 条数据";
            }
        }
        /// <summary>
        /// Runs the same steps as UploadData, but fixed to the nine-column layout. It has no
        /// source-sheet choice, always passes an empty supplier code, removes rows by position with
        /// RemoveAt, and applies the Oper_range "2" category test in every version.
        /// </summary>
        private void UploadData3500()
        {
            bool isAllowSubNo = GlobalVar.AllowSubNo.Trim() == "1" ? true : false;
            //读取数据
            DataTable dtImport = new DataTable();
            dtImport.Columns.Add("商品编码", typeof(string));
            dtImport.Columns.Add("商品名称", typeof(string));
            dtImport.Columns.Add("商品单位", typeof(string));
            dtImport.Columns.Add("盘点标记", typeof(string));
            dtImport.Columns.Add("盘点数量", typeof(decimal));
            dtImport.Columns.Add("参考数量", typeof(decimal));
            dtImport.Columns.Add("单据标志", typeof(decimal));
            dtImport.Columns.Add("进价", typeof(decimal));
            dtImport.Columns.Add("销价", typeof(decimal));
            // Reads ePos.txt into this fixed layout, with the same comma separator as UploadData.
            DBFUility.GetTextData(dtImport, "ePos.txt", ",");

         
            //建立整理计算后的数据
            ItemInfoBll bll = new ItemInfoBll();
            DataTable dt = new DataTable();
            dt.Columns.Add("item_no", typeof(string));
            dt.Columns.Add("item_barcode", typeof(string));
            dt.Columns.Add("qty", typeof(decimal));
            dt.Columns.Add("stockqty", typeof(decimal));
            // Resolution and summing follow UploadData step for step: zero quantities skip the
            // lookup, unknown codes are logged or skipped, and only positive quantities are summed
            // into dt.
            for (int i = 0; i < dtImport.Rows.Count; i++)
            {
                decimal iqty = new decimal(0);
                string barcode = "";
                if (!(dtImport.Columns.IndexOf("pd_nqty") < 0)) iqty = decimal.Parse(dtImport.Rows[i]["pd_nqty"].ToString());
                if (!(dtImport.Columns.IndexOf("盘点数量") < 0)) iqty = decimal.Parse(dtImport.Rows[i]["盘点数量"].ToString());
                decimal iqty1 = new decimal(0);
                if (!(dtImport.Columns.IndexOf("参考数量") < 0)) iqty1 = decimal.Parse(dtImport.Rows[i]["参考数量"].ToString());
                string barcode1 = "";
                if (!(dtImport.Columns.IndexOf("item_no") < 0)) barcode1 = SIString.TryStr(dtImport.Rows[i]["item_no"]).Trim();
                if (!(dtImport.Columns.IndexOf("商品编码") < 0)) barcode1 = SIString.TryStr(dtImport.Rows[i]["商品编码"]).Trim();

                if (iqty != new decimal(0) && barcode1.Trim().Length > 0)
                {
                    DataTable dtItem = null;
                    //如果不是思迅eShop服装管理系统，则查询条件没有，继续查条码名称和条码
                    if (!GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                    {

                        if (isAllowSubNo)//名称条码，子条码
                        {
                            //按次序先查子条码，再查名称关联子条码
                            dtItem = ItemInfoBll.GetItemNo("item_subno&" + SIString.TryStr(dtImport.Rows[i]["商品名称"]).Trim(), barcode1);
                        }
                        else
                        {
                            dtItem = ItemInfoBll.GetItemNo("item_no",barcode1);
                        }

                        if (dtItem == null || dtItem.Rows.Count == 0)
                        {
                            dtItem = ItemInfoBll.GetItemNo("item_barcode", barcode1);
                        }

                        //如果商品编码和商品条码和自编码在系统中找不到则不取
                        if (dtItem != null && dtItem.Rows.Count > 0)
                        {
                            barcode1 = SIString.TryStr(dtItem.Rows[0]["item_no"]);
                        }
                        else
                        {
                            Gfunc.WriteLog("单据中商品[" + barcode1.Trim() + "]不存在,数量为：" + iqty + ",系统将不上传该记录！");
                            iqty = new decimal(0);
                        }
                    }
                    else
                    {
                        dtItem = ItemInfoBll.GetItemNo("item_barcode", barcode1);
                        if (dtItem == null || dtItem.Rows.Count <= 0)
                        {
                            iqty = new decimal(0);
                            continue;
                        }
                        else
                        {
                            barcode = SIString.TryStr(dtItem.Rows[0]["item_barcode"]);
                            barcode1 = SIString.TryStr(dtItem.Rows[0]["item_no"]);
                        }

                    }
                }
                if (iqty > new decimal(0) && barcode1.Trim().Length > 0)
                {
                    //如果不是思迅eShop服装管理系统，则查询条件没有，继续查条码名称和条码
                    if (!GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                    {

                        //相同条码进行累加
                        DataRow[] drs = dt.Select(" item_no='" + barcode1.Replace("'", "''") + "'");
                        if (drs.Length > 0)
                        {
                            drs[0]["qty"] = SIString.TryDec(drs[0]["qty"]) + iqty;
                            drs[0]["stockqty"] = SIString.TryDec(drs[0]["stockqty"]) + iqty - iqty1;
                        }
                        else
                        {
                            DataRow dr = dt.NewRow();
                            dr["item_no"] = barcode1;// 单据上只传商品编码
                            dr["item_barcode"] = barcode1;
                            dr["qty"] = iqty;
                            dr["stockqty"] = iqty - iqty1;
                            dt.Rows.Add(dr);
                        }
                    }
                    else
                    {
                        //相同条码进行累加
                        DataRow[] drs = dt.Select(" item_barcode='" + barcode.Replace("'", "''") + "'");
                        if (drs.Length > 0)
                        {
                            drs[0]["qty"] = SIString.TryDec(drs[0]["qty"]) + iqty;
                            drs[0]["stockqty"] = SIString.TryDec(drs[0]["stockqty"]) + iqty - iqty1;
                        }
                        else
                        {
                            DataRow dr = dt.NewRow();
                            dr["item_no"] = barcode1;
                            dr["item_barcode"] = barcode;
                            dr["qty"] = iqty;
                            dr["stockqty"] = iqty - iqty1;
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            if (!(dt.Rows.Count > 0))
            {
                lblMessage.Text = "没有数据需要上传！";
                return;
            }
            string sheetType = getSheetType();
            //保存数据
            if (sheetType.Trim() == "CR")
            {
                // Stock counts again carry the batch after "#", and the scope tests below read the
                // same check record.
                sheetType = sheetType + "#" + cbbCheckNo.SelectedValue.ToString().Trim();
                t_im_check_init checkInfo = BillBll.GetCheckInfoByVoucherNo(cbbCheckNo.SelectedValue.ToString().Trim());

                string cls = string.Empty;
                if (checkInfo.Oper_range == "2")
                {

                    // Rows are removed with RemoveAt(i) directly; the backward loop keeps the
                    // indices still to be visited valid.
                    for (int i = dt.Rows.Count - 1; i >= 0; i--)
                    {

                        cls = BillBll.getItemCls(dt.Rows[i]["item_no"].ToString().Trim());


                        if (!isExistsEqual(checkInfo.Check_cls.Trim(), cls))
                        {
                            lblMessage.Text = "盘点单中商品[" + dt.Rows[i]["item_no"].ToString().Trim() + "]不属于本次盘点类别["
                                + checkInfo.Check_cls + "]范围,系统将不上传该记录！";
                            dt.Rows.RemoveAt(i);
                        }

                    }
                   
                }
                if (checkInfo.Oper_range == "3")
                {
                    
                    for (int i = dt.Rows.Count - 1; i >= 0; i--)
                    {

                        cls = BillBll.getItemBrand(dt.Rows[i]["item_no"].ToString().Trim());

                        if (!isExistsEqual(checkInfo.Check_cls.Trim(), cls))
                        {
                            lblMessage.Text = "盘点单中商品[" + dt.Rows[i]["item_no"].ToString().Trim() + "]不属于本次盘点品牌["
                                + checkInfo.Check_cls + "]范围,系统将不上传该记录！";
                            dt.Rows.RemoveAt(i);
                        }

                    }
                }

                if (checkInfo.Oper_range == "4")
                {
                    //如果是服装系统
                    if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4"))
                    {
                        for (int i = dt.Rows.Count - 1; i >= 0; i--)
                        {

                            cls = BillBll.getItemCounter(dt.Rows[i]["item_no"].ToString().Trim());

                            if (!isExistsEqual(checkInfo.Check_cls.Trim(), cls))
                            {
                                lblMessage.Text = "盘点单中商品[" + dt.Rows[i]["item_no"].ToString().Trim() + "]不属于本次盘点柜组["
                                    + checkInfo.Check_cls + "]范围,系统将不上传该记录！";
                                dt.Rows.RemoveAt(i);
                            }

                        }
                    }
                   
                }
            }
            // Stock-management filter with the same rule as UploadData: every type except RI, SO
            // and SS drops items that ValidaItemStock rejects.
            if ("RI/SO/SS".IndexOf(getSheetType()) < 0)
            {
                for (int i = dt.Rows.Count - 1; i >= 0; i--)
                {

                    bool isExist = BillBll.ValidaItemStock(dt.Rows[i]["item_no"].ToString().Trim());


                    if (!isExist)
                    {
                        lblMessage.Text = "单据中商品[" + dt.Rows[i]["item_no"].ToString().Trim() + "]不管理库存,系统将不上传该记录！";
                        dt.Rows.RemoveAt(i);
                    }

                }
            }

            string sheetNo = "";
            // The supplier code is always empty for this layout; on success the file is deleted
            // and the count reported, as in UploadData.
            if (ItemInfoBll.CreateSheet(sheetType, GlobalVar.Stock_no, "", dt, ref sheetNo))
            {
                File.Delete(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "ePos.txt");
                lblMessage.Text = "上传成功! 单号为[" + sheetNo + "] 共上传 " + dt.Rows.Count.ToString() + " 条数据";
            }
        }


        /// <summary>
        /// 判断同类别是否有相等
        /// </summary>
        private bool isExistsEqual(string clsStr, string cls)
        {
            // Tests whether cls falls under any allowed code in clsStr by prefix. With a comma
            // past position 0, each entry is a prefix, so "01,02" matches "0105" and "02" but not
            // "03". Without one, cls must equal clsStr or start with it. A comma at position 0
            // takes the single-code branch, where the whole string, comma included, is compared.
            // It returns false when nothing matches.
            if (clsStr.IndexOf(',') > 0)
            {

                string[] clsStrArr = clsStr.Split(',');

                for (int j = 0; j < clsStrArr.Length; j++)
                {
                    // An entry longer than cls cannot be its prefix and is skipped; an empty
                    // entry, as from a trailing comma, has length 0 and matches any cls.
                    if (cls.Length >= clsStrArr[j].Length)
                    {
                        if (clsStrArr[j] == cls.Substring(0, clsStrArr[j].Length))
                        {
                            return true;
                        }
                    }
                }

            }
            else
            {

                if (clsStr == cls)
                {
                    return true;
                }

                // The length check is strict because equal lengths were already covered by the
                // equality test above.
                if (cls.Length > clsStr.Length)
                {

                    if (clsStr == cls.Substring(0, clsStr.Length))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 获取单据类型编号
        /// </summary>
        /// <returns></returns>
        private string getSheetType()
        {
            // Maps the selected lbSheet text to the two-letter code used by the IndexOf tests and
            // by CreateSheet; an empty list or unknown text gives an empty string.
            string sheetType = "";
            switch (lbSheet.Text.ToString())
            { 
                case "存货盘点单"://存货盘点
                    sheetType = "CR";
                    break;
                case "采购订单":
                    sheetType = "PO";
                    break;
                case "采购收货单":
                    sheetType = "PI";
                    break;
                case "采购退货单":
                    sheetType = "RO";
                    break;
                case "批发订单":
                    sheetType = "SS";
                    break;
                case "批发销售单":
                    sheetType = "SO";
                    break;
                case "批发退货单":
                    sheetType = "RI";
                    break;
                case "直调入库单":
                    sheetType = "DI";
                    break;
                case "直调出库单":
                    sheetType = "DO";
                    break;
                default:
                    break;
            }
            return sheetType;
        }


        /// <summary>
        /// 长飞的非读取COM端口的参数不起作用，因此增加代码在读取时批量改波特率并读取，如果读不成功则不要上传
        /// </summary>
        /// <param name="sissli_port"></param>
        /// <param name="sissll_baud"></param>
        /// <param name="sissgi_pdj_sn"></param>
        private bool of_read_data_from_longfly1(string name, string sissli_port, long sissll_baud, int sissgi_pdj_sn, out string newfilepath)
        {
            // Reads one document from the device, with the file expected as ePos.Txt in the
            // application directory, and reports success as the return value. name picks the read
            // command, sissli_port is the numeric port text, sissll_baud the baud rate and
            // sissgi_pdj_sn the unit number. On success newfilepath is the file path; on failure
            // it holds the numeric return code as text, and a message box has shown the reason.
            // Once past the serial check, the port is closed on both outcomes.
            StringBuilder fileTagStr = new StringBuilder();
            StringBuilder stockTaSheetNameStr = new StringBuilder();
            string result = "";
            int sissli_port1;
            // A port text that is not an integer, including the empty remainder of a
            // three-character setting, falls back to port 1.
            if (!int.TryParse(sissli_port, out sissli_port1))
            {
                sissli_port1 = 1;
            }

            string filePath;

            int ret;
            // Each label gives a device read command; an unknown label leaves the command empty,
            // and the empty command is still sent.
            switch (name)
            { 
                case "库存盘点":
                    stockTaSheetNameStr.Append("R-PDSTORE");
                    break;
                case "入库盘点":
                    stockTaSheetNameStr.Append("R-PDIN");
                    break;
                case "出库盘点":
                    stockTaSheetNameStr.Append("R-PDOUT"); 
                    break;
                default:
                    break;
            }
            // The device calls below receive no path, so this value is only reported back to the
            // caller.
            fileTagStr.Append(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "ePos.Txt");
            filePath = fileTagStr.ToString();
            // Only the 3500 type gets this serial check first. Any nonzero result is mapped to a
            // message, and the read is abandoned before the baud rate is set.
            if (GlobalVar.SXpdType == "SX3500")
            {
                ret = Win32Uility.checkSX3500(sissli_port1, (int)sissll_baud);
                string err = "";
                if (ret != 0)
                {
                    switch (ret)
                    {
                        case -1://com
                            err = "端口号错误";
                            break;
                        case -2://com
                            err = "打开端口失败";
                            break;
                        case -3:
                            err = "读序列号失败";
                            break;
                        case -4://com
                        case -5:
                        case -6:
                            err = "非思迅发货";
                            break;
                    }
                    MessageBox.Show(err);
                    newfilepath = ret.ToString();
                    return false;
                }
            }
            // ret starts at -1, so an unrecognised device type skips the transfer and ends in the
            // -1 branch below with its message.
            ret = -1;
            switch (GlobalVar.SXpdType)
            {
                case "SX3500":
                    // The baud value is narrowed to int for the device call; the transfer runs
                    // only if this step returns 0.
                    ret = Win32Uility.SetBaud(sissli_port1, (int)sissll_baud);
                    break;
                case "SX3700":
                case "SX3700+":
                    ret = Win32Uility.SetBaud3700(sissli_port1, (int)sissll_baud);
                    break;
            }
            string ECRType = string.Empty;
            // Device type string passed to the transfer call; the 3500 type is sent as "MT100".
            switch (GlobalVar.SXpdType)
            {
                case "SX3500":
                    ECRType = "MT100";
                    break;
                case "SX3700":
                    ECRType = "SX3700";
                    break;
                case "SX3700+":
                    ECRType = "SX3700+";
                    break;
            }
            if (ret == 0)
            {
                switch (GlobalVar.SXpdType)
                {
                    case "SX3500":
                        // Arguments: unit number, read command, device type string, then the fixed
                        // values 1 and 0.
                        ret = Win32Uility.EcrComm(sissgi_pdj_sn, stockTaSheetNameStr.ToString(), ECRType, 1, 0);
                        break;
                    case "SX3700":
                    case "SX3700+":
                        ret = Win32Uility.EcrComm3700(sissgi_pdj_sn, stockTaSheetNameStr.ToString(), ECRType, 1, 0);
                        break;
                }
            }
            // Translates the return code into a message. Only 0 returns true, after closing the
            // port. Codes not listed leave result empty, so the message box shows no text.
            // Example: a return of 10 shows the timeout text.
            switch (ret)
            {
                case -1:
                    result = "用户中断退出";
                    break;
                case 0:
                    result = "通讯正常返回";
                    if (GlobalVar.SXpdType == "SX3500") Win32Uility.CloseCom(); else Win32Uility.CloseCom3700();
                    newfilepath = fileTagStr.ToString();
                    return true;
                case 1:
                    result = "初始化不成功";
                    break;
                case 2:
                    result = "串口号超出范围";
                    break;
                case 3:
                    result = "不支持此波特率";
                    break;
                case 4:
                    result = "通讯命令错";
                    break;
                case 5:
                    result = "该机型不支持此命令";
                    break;
                case 6:
                    result = "串口打开失败";
                    break;
                case 7:
                    result = "打开或创建文件失败";
                    break;
                case 8:
                    result = "对方没有发送任何数据信息";
                    break;
                case 9:
                    result = "数据格式错";
                    break;
                case 10:
                    result = "通讯超时";
                    break;
                case 11:
                    result = "通讯校验码错";
                    break;
                case 12:
                    result = "对方机主动断开链接";
                    break;
                case 13:
                    result = "通讯方式错误";
                    break;
                case 16:
                    result = "对方发送的数据不正确";
                    break;
                case 17:
                    result = "电子日记流水号定位失败";
                    break;
                case 34:
                    result = "操作文件出错";
                    break;
                case 31:
                    result = "文件类型错误";
                    break;
                case 32:
                    result = "非龙飞盘点机文件";
                    break;
                case 33:
                    result = "机号不匹配";
                    break;
                case 35:
                    result = "文件长度错";
                    break;
                case -4:
                    result = "通讯命令有错";
                    break;
                case -5:
                    result = "该机型不存在此命令";
                    break;
                case -9:
                    result = "数据格式错";
                    break;
                case -10:
                    result = "通讯超时出错";
                    break;
                case -11:
                    result = "帧序号出错(通讯校验码出错)";
                    break;
                case -14:
                case 14:
                    result = "没有收到任何数据";
                    break;
                case -15:
                case 15:
                    result = "没有收到有效数据";
                    break;
                case -21:
                case 21:
                    result = "通讯机号与IP地址不匹配";
                    break;
                case -23:
                case 23:
                    result = "区域号有错";
                    break;
                case -301:
                case -302:
                    result = "保存数据出错";
                    break;
                case -100:
                    result = "没有运行实时服务程序";
                    break;
                case -10000:
                    result = "内存不足";
                    break;
                case 1025:
                    result = "逻辑盘不存在";
                    break;
                case 1026:
                    result = "逻辑盘满";
                    break;
                case 1027:
                    result = "扇区没有被cache";
                    break;
                case 1028:
                    result = "没有空闲cache";
                    break;
                case 1029:
                    result = "读扇区错误";
                    break;
                case 1030:
                    result = "逻辑盘中没有此簇";
                    break;
                case 1031:
                    result = "没有发现文件(目录)";
                    break;
                case 1032:
                    result = "非FAT文件系统";
                    break;
                case 1033:
                    result = "FDT索引超出范围";
                    break;
                case 1034:
                    result = "文件(目录)已经存在";
                    break;
                case 1035:
                    result = "根目录满";
                    break;
                case 1036:
                    result = "目录空";
                    break;
                case 1037:
                    result = "目录不空";
                    break;
                case 1038:
                    result = "路径未找到";
                    break;
                case 1039:
                    result = "FAT表错误";
                    break;
                case 1040:
                    result = "文件(目录)名错误";
                    break;
                case 1041:
                    result = "文件结束";
                    break;
                case 1042:
                    result = "文件被锁定";
                    break;
                case 1043:
                    result = "文件不可读";
                    break;
                case 1044:
                    result = "文件不可写";
                    break;
                case 1045:
                    result = "没有发现指定文件";
                    break;
                case 1046:
                    result = "没有发现指定目录";
                    break;
                case 1047:
                    result = "文件不可COPY";
                    break;
                case 1048:
                    result = "逻辑盘空间不足";
                    break;
                case 1049:
                    result = "磁盘未被低格";
                    break;
                case 1050:
                    result = "文件位置指针溢出";
                    break;
                case 1051:
                    result = "无法识别FLASH";
                    break;
                case 1052:
                    result = "不是文件";
                    break;
                case 1054:
                    result = "处理坏簇失败";
                    break;
                case 1055:
                    result = "处理坏簇成功";
                    break;
                case 1056:
                    result = "U盘FDT表坏";
                    break;
                case 1057:
                    result = "U盘FAT表坏";
                    break;
                case 1058:
                    result = "路径簇链坏";
                    break;
                case 1059:
                    result = "U盘页面不标准";
                    break;
                case 1060:
                    result = "ch375初始化失败";
                    break;
                case 1061:
                    result = "U盘初始化失败";
                    break;
                case 1062:
                    result = "U盘准备失败";
                    break;
                case 1063:
                    result = "打开过多文件";
                    break;
                case 1064:
                    result = "文件已经被打开";
                    break;
                case 1065:
                    result = "flash页面是大页面";
                    break;
                case 1066:
                    result = "CACHE指针溢出";
                    break;
                case 1067:
                    result = "未使用的文件句柄";
                    break;
                case 1068:
                    result = "非同一驱动器";
                    break;
                case 1069:
                    result = "目标目录是源目录的子目录";
                    break;
                case 1070:
                    result = "目标目录不是源目录的子目录";
                    break;
                case 1071:
                    result = "目录是同一目录";
                    break;
                case 1072:
                    result = "BUFFER指针溢出";
                    break;
                case 1073:
                    result = "数据长度错";
                    break;
                case 1074:
                    result = "读取ECC失败";
                    break;
                case 1075:
                    result = "读出FLASH盘版本低";
                    break;
                case 1076:
                    result = "读出FLASH盘版本高";
                    break;
                case 1277:
                    result = "命令未执行";
                    break;
                case 1278:
                    result = "错误命令";
                    break;
                case 1279:
                    result = "非法参数";
                    break;

                case 10049:
                    result = "IP地址不合法";
                    break;
                case 10038:
                    result = "TCP连接被已被对方关闭";
                    break;
                case 10054:
                    result = "TCP连接被对方强制关闭";
                    break;
                case 10061:
                    result = "对方拒绝建立TCP连接";
                    break;
                case 10057:
                    result = "建立ICP连接失败";
                    break;
                case 11001:
                    result = "IP地址不规范, 请检查";
                    break;

                default:
                    break;
            }
            // Every failure after the serial check closes the port; the 3700 close is used for any
            // type other than 3500.
            if (GlobalVar.SXpdType == "SX3500") Win32Uility.CloseCom(); else Win32Uility.CloseCom3700();
            MessageBox.Show(result);
            // An out parameter must be set on every return path, so the failure code goes back as
            // text.
            newfilepath = ret.ToString();
        
            return false;

        }
        /// <summary>
        /// 下传（供应商、机构、商品、盘点头表、主单表、机构）
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            //机构号
            string bNo = GlobalVar.BranchNo;
            // Download runs in three stages: choose what to export and check permission, write it
            // to ePos.txt through AccessBll.ItemInfoAccessBll, then send that file to the device
            // under a command tag matched to the document type. For the stock-count type, the
            // branch value passed on becomes the branch number, "$" and the batch: branch 0001
            // with batch B1 gives "0001$B1".
            if (cmbVersion.Text.Trim() == "库存盘点单")
            {
                if (SIString.TryStr(cbbCheckNo.SelectedValue, "") == "")
                {
                    lblMessage.Text = "请选择盘点批次！";
                    return;
                }
                //传入机构号和单据号的组合
                bNo += "$" + cbbCheckNo.SelectedValue.ToString().Trim();
            }
            else if(cmbVersion.Text.Trim() == "供应商")
            {
                // Same supplier permission rule as the upload: trade_type "8" or isSupVisible "0"
                // stops here, before any file is written.
                if (branchType == "8" || isSupVisible == "0")
                {
                    lblMessage.Text = "机构[" + bNo + "]没有查看供应商的权限！";
                    return;
                }
            }
            List<ItemInfo> lst = new List<ItemInfo>();
            DataTable supOrBranch = null;
            //下传资料
            if (GlobalVar.SXpdType == "SX3700")
            {
                // For 3700, supplier and branch tables go through DownLoadSupcustOrBranch and stop
                // with a message when empty; every other choice, including the three document
                // types and the item mode, writes the branch's item list.
                switch (cmbVersion.Text.Trim())
                {
                    case "供应商":
                        supOrBranch = ItemInfoBll.GetSupcustInfo();
                        if (!(supOrBranch.Rows.Count > 0)) { MessageBox.Show("无供应商数据！"); return; }
                         AccessBll.ItemInfoAccessBll.DownLoadSupcustOrBranch(supOrBranch, "ePos.txt");
                        break;
                    case "机构":
                        supOrBranch = ItemInfoBll.GetBranchInfo(bNo);
                        if (!(supOrBranch.Rows.Count > 0)) { MessageBox.Show("无机构数据！"); return; }
                         AccessBll.ItemInfoAccessBll.DownLoadSupcustOrBranch(supOrBranch, "ePos.txt");
                        break;
                    default:
                        lst = ItemInfoBll.GetItemListByBranchNo(bNo);
                        AccessBll.ItemInfoAccessBll.DownLoadItemList(lst, "ePos.txt");
                        break;
                }
             
            }
            else if (GlobalVar.SXpdType == "SX3700+")
            {
                // For 3700+, supplier data comes from GetSupcustInfoNew, both supplier and branch
                // use DownLoadSupcust, and items use DownLoadItemListNew.
                switch (cmbVersion.Text.Trim())
                {
                    case "供应商":
                        supOrBranch = ItemInfoBll.GetSupcustInfoNew();
                        if (!(supOrBranch.Rows.Count > 0)) { MessageBox.Show("无供应商数据！"); return; }
                        AccessBll.ItemInfoAccessBll.DownLoadSupcust(supOrBranch, "ePos.txt");
                        break;
                    case "机构":
                        supOrBranch = ItemInfoBll.GetBranchInfo(bNo);
                        if (!(supOrBranch.Rows.Count > 0)) { MessageBox.Show("无机构数据！"); return; }
                        AccessBll.ItemInfoAccessBll.DownLoadSupcust(supOrBranch, "ePos.txt");
                        break;
                    default:
                        lst = ItemInfoBll.GetItemListByBranchNo(bNo);
                        AccessBll.ItemInfoAccessBll.DownLoadItemListNew(lst, "ePos.txt");
                        break;
                }
            }
            else
            {
                // Any other device type always writes the item list, whatever document type is
                // chosen.
                lst = ItemInfoBll.GetItemListByBranchNo(bNo);
                AccessBll.ItemInfoAccessBll.DownLoadItem(lst, "ePos.txt");
            }
           
            //文件标识
            string cmdStr = cmbVersion.Text.ToString();
            // Command tag sent to the device; a type not listed sends an empty tag.
            string fileTagStr = "";
            switch (cmdStr)
            {
                case "库存盘点单":
                    fileTagStr = "W-PDSTORE";
                    break;
                case "入库单":
                    fileTagStr = "W-PDIN";
                    break;
                case "出库单":
                    fileTagStr = "W-PDOUT";
                    break;
                case "供应商":
                    fileTagStr = "W-PDSUPPLIER";
                    break;
                case "机构":
                    fileTagStr = "W-PDORG";
                    break;
                case "商品":
                    fileTagStr = "W-PDPLU";
                    break;
                default:
                    break;
            }

            //远传前先读序列号
            string com = GlobalVar.SXpdCOM.Trim();
            // A blank or "NONE" port setting stops before any device call, but ePos.txt has
            // already been written above.
            if (com == "" || com == "NONE")
            {
                MessageBox.Show("请设置盘点机的[通讯端口]！");
                return;
            }



            int ret;
            if (GlobalVar.SXpdType == "SX3500")
            {
                // The port number is the text after the first three characters, and the baud comes
                // from SXpdBT, with 57600 given to SIString.TryInt as its second argument. Unlike
                // the upload path, neither value goes through int.Parse, and a setting shorter
                // than three characters still makes Substring throw.
                ret = Win32Uility.checkSX3500(SIString.TryInt(com.Substring(3)), SIString.TryInt(GlobalVar.SXpdBT, 57600));

                string err = "";
                if (ret != 0)
                {
                    switch (ret)
                    {
                        case -1://com
                            err = "端口号错误";
                            break;
                        case -2://com
                            err = "打开端口失败";
                            break;
                        case -3:
                            err = "读序列号失败";
                            break;
                        case -4://com
                        case -5:
                        case -6:
                            err = "非思迅发货";
                            break;
                    }
                    MessageBox.Show(err);
                    return;
                }
            }
            // As in the upload, ret starts at -1, so an unknown device type makes no transfer
            // call.
            ret = -1;
            switch (GlobalVar.SXpdType)
            {
                case "SX3500":
                    ret = Win32Uility.SetBaud(SIString.TryInt(com.Substring(3)), SIString.TryInt(GlobalVar.SXpdBT, 57600));
                    break;
                case "SX3700":
                case "SX3700+":
                    ret = Win32Uility.SetBaud3700(SIString.TryInt(com.Substring(3)), SIString.TryInt(GlobalVar.SXpdBT, 57600));
                    break;
            }
            string ECRType = string.Empty;
            switch (GlobalVar.SXpdType)
            {
                case "SX3500":
                    ECRType = "MT100";
                    break;
                case "SX3700":
                    ECRType = "SX3700";
                    break;
                case "SX3700+":
                    ECRType = "SX3700+";
                    break;
            }
            if (ret == 0)
            {
                switch (GlobalVar.SXpdType)
                {
                    case "SX3500":
                        // The unit number comes from SXpdNum through SIString.TryInt, with 0 as
                        // the second argument; the command is the W- tag chosen above.
                        ret = Win32Uility.EcrComm(SIString.TryInt(GlobalVar.SXpdNum, 0), fileTagStr, ECRType, 1, 0);
                        break;
                    case "SX3700":
                    case "SX3700+":
                        ret = Win32Uility.EcrComm3700(SIString.TryInt(GlobalVar.SXpdNum, 0), fileTagStr, ECRType, 1, 0);
                        break;
                }
            }
            string strErr = "";
            // Uses the same code table as of_read_data_from_longfly1. Only 0 closes the port and
            // reports success in lblMessage. Every other code closes the port below and then shows
            // its text in a message box, which is empty for unlisted codes.
            switch (ret)
            {
                case -1:
                    strErr = "用户中断退出";
                    break;
                case 0:
                    strErr = "通讯正常返回";
                    if (GlobalVar.SXpdType == "SX3500") Win32Uility.CloseCom(); else Win32Uility.CloseCom3700();
                    lblMessage.Text = "下传资料成功！";
                    return;
                case 1:
                    strErr = "初始化不成功";
                    break;
                case 2:
                    strErr = "串口号超出范围";
                    break;
                case 3:
                    strErr = "不支持此波特率";
                    break;
                case 4:
                    strErr = "通讯命令错";
                    break;
                case 5:
                    strErr = "该机型不支持此命令";
                    break;
                case 6:
                    strErr = "串口打开失败";
                    break;
                case 7:
                    strErr = "打开或创建文件失败";
                    break;
                case 8:
                    strErr = "对方没有发送任何数据信息";
                    break;
                case 9:
                    strErr = "数据格式错";
                    break;
                case 10:
                    strErr = "通讯超时";
                    break;
                case 11:
                    strErr = "通讯校验码错";
                    break;
                case 12:
                    strErr = "对方机主动断开链接";
                    break;
                case 13:
                    strErr = "通讯方式错误";
                    break;
                case 16:
                    strErr = "对方发送的数据不正确";
                    break;
                case 17:
                    strErr = "电子日记流水号定位失败";
                    break;
                case 34:
                    strErr = "操作文件出错";
                    break;
                case 31:
                    strErr = "文件类型错误";
                    break;
                case 32:
                    strErr = "非龙飞盘点机文件";
                    break;
                case 33:
                    strErr = "机号不匹配";
                    break;
                case 35:
                    strErr = "文件长度错";
                    break;
                case -4:
                    strErr = "通讯命令有错";
                    break;
                case -5:
                    strErr = "该机型不存在此命令";
                    break;
                case -9:
                    strErr = "数据格式错";
                    break;
                case -10:
                    strErr = "通讯超时出错";
                    break;
                case -11:
                    strErr = "帧序号出错(通讯校验码出错)";
                    break;
                case -14:
                case 14:
                    strErr = "没有收到任何数据";
                    break;
                case -15:
                case 15:
                    strErr = "没有收到有效数据";
                    break;
                case -21:
                case 21:
                    strErr = "通讯机号与IP地址不匹配";
                    break;
                case -23:
                case 23:
                    strErr = "区域号有错";
                    break;
                case -301:
                case -302:
                    strErr = "保存数据出错";
                    break;
                case -100:
                    strErr = "没有运行实时服务程序";
                    break;
                case -10000:
                    strErr = "内存不足";
                    break;
                case 1025:
                    strErr = "逻辑盘不存在";
                    break;
                case 1026:
                    strErr = "逻辑盘满";
                    break;
                case 1027:
                    strErr = "扇区没有被cache";
                    break;
                case 1028:
                    strErr = "没有空闲cache";
                    break;
                case 1029:
                    strErr = "读扇区错误";
                    break;
                case 1030:
                    strErr = "逻辑盘中没有此簇";
                    break;
                case 1031:
                    strErr = "没有发现文件(目录)";
                    break;
                case 1032:
                    strErr = "非FAT文件系统";
                    break;
                case 1033:
                    strErr = "FDT索引超出范围";
                    break;
                case 1034:
                    strErr = "文件(目录)已经存在";
                    break;
                case 1035:
                    strErr = "根目录满";
                    break;
                case 1036:
                    strErr = "目录空";
                    break;
                case 1037:
                    strErr = "目录不空";
                    break;
                case 1038:
                    strErr = "路径未找到";
                    break;
                case 1039:
                    strErr = "FAT表错误";
                    break;
                case 1040:
                    strErr = "文件(目录)名错误";
                    break;
                case 1041:
                    strErr = "文件结束";
                    break;
                case 1042:
                    strErr = "文件被锁定";
                    break;
                case 1043:
                    strErr = "文件不可读";
                    break;
                case 1044:
                    strErr = "文件不可写";
                    break;
                case 1045:
                    strErr = "没有发现指定文件";
                    break;
                case 1046:
                    strErr = "没有发现指定目录";
                    break;
                case 1047:
                    strErr = "文件不可COPY";
                    break;
                case 1048:
                    strErr = "逻辑盘空间不足";
                    break;
                case 1049:
                    strErr = "磁盘未被低格";
                    break;
                case 1050:
                    strErr = "文件位置指针溢出";
                    break;
                case 1051:
                    strErr = "无法识别FLASH";
                    break;
                case 1052:
                    strErr = "不是文件";
                    break;
                case 1054:
                    strErr = "处理坏簇失败";
                    break;
                case 1055:
                    strErr = "处理坏簇成功";
                    break;
                case 1056:
                    strErr = "U盘FDT表坏";
                    break;
                case 1057:
                    strErr = "U盘FAT表坏";
                    break;
                case 1058:
                    strErr = "路径簇链坏";
                    break;
                case 1059:
                    strErr = "U盘页面不标准";
                    break;
                case 1060:
                    strErr = "ch375初始化失败";
                    break;
                case 1061:
                    strErr = "U盘初始化失败";
                    break;
                case 1062:
                    strErr = "U盘准备失败";
                    break;
                case 1063:
                    strErr = "打开过多文件";
                    break;
                case 1064:
                    strErr = "文件已经被打开";
                    break;
                case 1065:
                    strErr = "flash页面是大页面";
                    break;
                case 1066:
                    strErr = "CACHE指针溢出";
                    break;
                case 1067:
                    strErr = "未使用的文件句柄";
                    break;
                case 1068:
                    strErr = "非同一驱动器";
                    break;
                case 1069:
                    strErr = "目标目录是源目录的子目录";
                    break;
                case 1070:
                    strErr = "目标目录不是源目录的子目录";
                    break;
                case 1071:
                    strErr = "目录是同一目录";
                    break;
                case 1072:
                    strErr = "BUFFER指针溢出";
                    break;
                case 1073:
                    strErr = "数据长度错";
                    break;
                case 1074:
                    strErr = "读取ECC失败";
                    break;
                case 1075:
                    strErr = "读出FLASH盘版本低";
                    break;
                case 1076:
                    strErr = "读出FLASH盘版本高";
                    break;
                case 1277:
                    strErr = "命令未执行";
                    break;
                case 1278:
                    strErr = "错误命令";
                    break;
                case 1279:
                    strErr = "非法参数";
                    break;

                case 10049:
                    strErr = "IP地址不合法";
                    break;
                case 10038:
                    strErr = "TCP连接被已被对方关闭";
                    break;
                case 10054:
                    strErr = "TCP连接被对方强制关闭";
                    break;
                case 10061:
                    strErr = "对方拒绝建立TCP连接";
                    break;
                case 10057:
                    strErr = "建立ICP连接失败";
                    break;
                case 11001:
                    strErr = "IP地址不规范, 请检查";
                    break;

                default:
                    break;
            }
            // The port is closed for every nonzero result with the call matching the device type,
            // before the reason is shown.
            if (GlobalVar.SXpdType == "SX3500") Win32Uility.CloseCom(); else Win32Uility.CloseCom3700();
            MessageBox.Show(strErr);

        }

        /// <summary>
        /// Needed because lbSheet uses DrawMode.OwnerDrawVariable and draws no item text on its
        /// own.
        /// </summary>
        private void lbSheet_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            StringFormat datStringFormat = new StringFormat();
            datStringFormat.Alignment = StringAlignment.Center;
            // Index is -1 when there is no item to draw; the background and focus are already
            // painted, so only the text is skipped.
            if (e.Index < 0) return;
            // Draws the item text in the state's fore colour within the item bounds.
            e.Graphics.DrawString(lbSheet.Items[e.Index].ToString(), e.Font, new SolidBrush(e.ForeColor), e.Bounds);
        }

        #region 设计器生成的代码
     
        /// <summary>
        /// The designer container is disposed only when called from Dispose rather than from a
        /// finalizer; the base form then releases the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the handlers. cmbVersion's item list fixes the order used
        /// by the index switch and the text comparisons, lbSheet is owner-drawn, and btnCancel
        /// carries DialogResult.No. Load is wired last so FrmVersionSetup_Load runs when the form
        /// is first shown and replaces the default title for 3700-family devices.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnDown = new System.Windows.Forms.Button();
            this.cbbCheckNo = new System.Windows.Forms.ComboBox();
            this.lblCheckNo = new System.Windows.Forms.Label();
            this.lbSheet = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbVersion = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.Color.Transparent;
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.Location = new System.Drawing.Point(7, 243);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(350, 31);
            this.lblMessage.TabIndex = 52;
            this.lblMessage.Text = " ";
            // 
            // btnDown
            // 
            this.btnDown.BackColor = System.Drawing.Color.Transparent;
            this.btnDown.Location = new System.Drawing.Point(50, 278);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(82, 25);
            this.btnDown.TabIndex = 51;
            this.btnDown.Text = "下传";
            this.btnDown.UseVisualStyleBackColor = false;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // cbbCheckNo
            // 
            this.cbbCheckNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbbCheckNo.FormattingEnabled = true;
            this.cbbCheckNo.Location = new System.Drawing.Point(90, 220);
            this.cbbCheckNo.Name = "cbbCheckNo";
            this.cbbCheckNo.Size = new System.Drawing.Size(254, 20);
            this.cbbCheckNo.TabIndex = 50;
            this.cbbCheckNo.Visible = false;
            // 
            // lblCheckNo
            // 
            this.lblCheckNo.AutoSize = true;
            this.lblCheckNo.BackColor = System.Drawing.Color.Transparent;
            this.lblCheckNo.Location = new System.Drawing.Point(22, 223);
            this.lblCheckNo.Name = "lblCheckNo";
            this.lblCheckNo.Size = new System.Drawing.Size(65, 12);
            this.lblCheckNo.TabIndex = 49;
            this.lblCheckNo.Text = "盘点批次：";
            this.lblCheckNo.Visible = false;
            // 
            // lbSheet
            // 
            this.lbSheet.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lbSheet.FormattingEnabled = true;
            this.lbSheet.ItemHeight = 16;
            this.lbSheet.Location = new System.Drawing.Point(90, 46);
            this.lbSheet.Name = "lbSheet";
            this.lbSheet.Size = new System.Drawing.Size(254, 160);
            this.lbSheet.TabIndex = 48;
            this.lbSheet.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbSheet_DrawItem);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(22, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 46;
            this.label1.Text = "生成单据：";
            // 
            // cmbVersion
            // 
            this.cmbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVersion.FormattingEnabled = true;
            this.cmbVersion.Items.AddRange(new object[] {
            "库存盘点单",
            "入库单",
            "出库单",
            "供应商",
            "机构",
            "商品"});
            this.cmbVersion.Location = new System.Drawing.Point(90, 20);
            this.cmbVersion.Name = "cmbVersion";
            this.cmbVersion.Size = new System.Drawing.Size(254, 20);
            this.cmbVersion.TabIndex = 45;
            this.cmbVersion.SelectedIndexChanged += new System.EventHandler(this.cmbVersion_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnCancel.Location = new System.Drawing.Point(247, 278);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 25);
            this.btnCancel.TabIndex = 39;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.Location = new System.Drawing.Point(148, 278);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(82, 25);
            this.btnSave.TabIndex = 38;
            this.btnSave.Text = "上传";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(22, 23);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 42;
            this.label7.Text = "单据类型：";
            // 
            // FrmUpload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(369, 325);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.cbbCheckNo);
            this.Controls.Add(this.lblCheckNo);
            this.Controls.Add(this.lbSheet);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbVersion);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label7);
            this.Name = "FrmUpload";
            this.Text = "思迅3500盘点机数据转换服务";
            this.Load += new System.EventHandler(this.FrmVersionSetup_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
