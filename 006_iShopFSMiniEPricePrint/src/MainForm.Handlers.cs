/*
 * Connects the price-tag window's menus, grid and file imports to the shared tag list
 * PrintItems.Instance.CurrentPrintItemInfoList. A template is chosen in two steps:
 * printSource_Opening stores the opening menu's tag in _sourceControl, then
 * toolStripMenuItem1_Click loads the template through the presenter and designs, previews or
 * prints based on that stored tag. Preview asks newprintdataset for mprintSource, and pd_PrintPage
 * draws it through a RepeaterPrint that is created on the first page and dropped after the last.
 * Text imports, simple-mode files and typed grid entries all look items up through
 * itemInfoBll.GetItemInfoByNos and add the results to the shared list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using iShopFSMini.EPrincPrintBiz;
using iShopFSMini.Infrastructure;
using iShopFsMini.Printe;

namespace iShopFSMini.EPricePrint
{
    /// <summary>
    /// The handlers of the main form's menus and grid, its imports, preview and label drawing.
    /// </summary>
    public partial class MainForm
    {
        #region IMainForm
        /// <summary>
        /// 模板列表: one item per template in the shared template menu.
        /// </summary>
        public void SetPrintStyleList(List<string> styleNames)
        {
            // Clearing first means a new template list replaces the old menu instead of being
            // appended to it.
            printList.Items.Clear();
            foreach (string name in styleNames)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(name);
                // The tag holds the template name that toolStripMenuItem1_Click passes to
                // GetRepeaterByName; the item's text is used only when the tag is null.
                item.Tag = name;
                item.Click += new EventHandler(toolStripMenuItem1_Click);
                printList.Items.Add(item);
            }
        }

        public void SetRepeater(Repeater repeater)
        {
            mprintRepeater = repeater;
        }
        #endregion

        /// <summary>
        /// The design, preview or print menu (by its tag) that opened the template list.
        /// </summary>
        private void printSource_Opening(object sender, EventArgs e)
        {
            // The opener can be a Control (a tool button) or a ToolStripItem, so the tag is read
            // from whichever type the sender is; the tag string names the action for the next
            // template click.
            object tag = sender is Control ? ((Control)sender).Tag : ((ToolStripItem)sender).Tag;
            _sourceControl = Convert.ToString(tag);
        }

        /// <summary>
        /// 选择模板: takes the template, then designs, previews or prints as the menu that opened
        /// the list asks.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (item == null)
                return;
            try
            {
                frmMainPresenter.GetRepeaterByName(Convert.ToString(item.Tag ?? item.Text), mPrintType);
                // Dispatch compares the stored tag with each menu's own tag; if it matches none of
                // design, preview or print, the template is loaded but nothing else happens.
                if (_sourceControl == Convert.ToString(tlsDesign.Tag))
                {
                    ribbonMenuButton4_Click(sender, e);
                }
                else if (_sourceControl == Convert.ToString(tlsPreview.Tag))
                {
                    printView();
                }
                else if (_sourceControl == Convert.ToString(tlsPrint.Tag))
                {
                    // Printing checks the list directly, while preview below checks the data
                    // source that newprintdataset prepares.
                    if (PrintItems.Instance.CurrentPrintItemInfoList.Count == 0)
                    {
                        MessageBox.Show("所选择的商品为空!", AppInfo.AppName);
                        return;
                    }
                    PrintBySet();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        /// <summary>
        /// 打印预览 of the tag list with the chosen template.
        /// </summary>
        private void printView()
        {
            if (mprintRepeater == null)
                return;
            // The flag passed is whether the chosen template's PrintNums is positive; if
            // mprintSource is still null afterwards, the selection counts as empty.
            newprintdataset(mprintRepeater.PrintNums > 0);
            if (mprintSource == null)
            {
                MessageBox.Show("所选择的商品为空!", AppInfo.AppName);
                return;
            }
            using (PrintDocument doc = new PrintDocument())
            using (PrintPreviewDialog dlg = new PrintPreviewDialog())
            {
                // Resetting printer makes pd_PrintPage build a fresh RepeaterPrint, so the preview
                // starts at the first row even if an earlier run stopped partway.
                printer = null;
                doc.PrintPage += new PrintPageEventHandler(pd_PrintPage);
                dlg.Document = doc;
                dlg.ShowDialog(this);
            }
            // The data source is cleared after the dialog closes, so the next preview or print has
            // to build it again.
            mprintSource = null;
        }

        /// <summary>
        /// Draws one page of labels; a new print or preview starts from the first row.
        /// </summary>
        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The RepeaterPrint is created lazily on the first page of each run and then carries
            // the row position from one page to the next.
            if (printer == null)
                printer = new RepeaterPrint(mprintRepeater, mprintSource);
            e.HasMorePages = printer.PrintPage(e.Graphics);
            // Dropping the printer after the last page lets a print started from the preview
            // dialog begin again at row one.
            if (!e.HasMorePages)
                printer = null;
        }

        /// <summary>
        /// 小数位 of a price item of the template (2 when the template has no such item).
        /// </summary>
        private int GetPointDigit(string name, List<ReapteHeadItem> items)
        {
            foreach (ReapteHeadItem item in items)
            {
                // The first template item with a matching name wins; for example, if no item is
                // named after the price, the result is 2.
                if (item.Name == name)
                    return item.PointDigit;
            }
            return 2;
        }

        /// <summary>
        /// 选择商品回传: adds the chosen rows to the tag list; with eliminate, items already in the
        /// list (by barcode in colour mode) are left out.
        /// </summary>
        private void selItemInfo_SelectItemBackEvent(DataRow[] rows, bool eliminate)
        {
            if (rows == null || rows.Length == 0)
                return;
            // Clone copies only the columns, so the rows kept below come from the chosen rows
            // alone.
            DataTable table = rows[0].Table.Clone();
            // In colour mode, duplicates are matched by barcode, but only when the chosen rows
            // have an item_barcode column; otherwise they are matched by item number.
            string key = IsShowColor && table.Columns.Contains("item_barcode") ? "item_barcode" : "item_no";
            foreach (DataRow row in rows)
            {
                string no = Convert.ToString(row[key]).Trim();
                bool exists = false;
                foreach (PrintItemInfo p in PrintItems.Instance.CurrentPrintItemInfoList)
                {
                    if ((key == "item_no" ? p.item_no : p.item_barcode) == no)
                        exists = true;
                }
                // Without eliminate, every chosen row is added, even when it is already in the
                // list.
                if (!(eliminate && exists))
                    table.ImportRow(row);
            }
            RefushBySoure(table);
        }

        private void on批量修改打印份数ToolStripMenuItemCallback(decimal printNum)
        {
            foreach (PrintItemInfo p in PrintItems.Instance.CurrentPrintItemInfoList)
                p.print_num = printNum;
            // The items are changed in place, so ResetBindings is needed for the grid to show the
            // new counts.
            PrintItems.Instance.CurrentPrintItemInfoList.ResetBindings();
        }

        /// <summary>
        /// Nothing in the repository says what this start-up step did; it does nothing here.
        /// </summary>
        private void InfiltrationAsync()
        {
        }

        /// <summary>
        /// 从文本导入: one item number or barcode per line, optionally followed by a tab and the
        /// print count; the items are added to the tag list.
        /// </summary>
        private PrintItemInfoList GetTextData2(string fileName)
        {
            foreach (string[] line in ReadLines(fileName))
            {
                // A second column that is not a number makes Convert.ToDecimal throw out of this
                // method.
                PrintItemInfo p = AddItem(line[0]);
                if (p != null && line.Length > 1 && line[1].Trim() != "")
                    p.print_num = Convert.ToDecimal(line[1]);
            }
            dataGridView1.DataSource = null;
            return PrintItems.Instance.CurrentPrintItemInfoList;
        }

        /// <summary>
        /// 简洁模式 (autoPrint.txt): lines of code, pick quantity, source quantity and branch name,
        /// tab separated; a scale barcode (PluFreshNo prefix, 13 digits) carries the item's PLU and
        /// its weight with WetDct decimals. The list is replaced.
        /// </summary>
        private PrintItemInfoList GetTextDataBySimpleMode(string fileName)
        {
            // Simple mode replaces the list; the text import above appends to it.
            PrintItems.Instance.CurrentPrintItemInfoList.Clear();
            foreach (string[] line in ReadLines(fileName))
            {
                string code = line[0].Trim();
                decimal weight = -1;
                // For a 13-digit code with the PluFreshNo prefix, characters 2–6 hold the PLU and
                // characters 7–11 the weight digits; the last character is not read. For example,
                // weight digits 01250 with WetDct 3 give 1250 / 1000 = 1.25.
                if (code.Length == 13 && code.StartsWith(AppInfo.PluFreshNo))
                {
                    weight = Convert.ToDecimal(code.Substring(7, 5)) / (decimal)Math.Pow(10, AppInfo.WetDct);
                    code = code.Substring(2, 5);
                }
                PrintItemInfo p = AddItem(code);
                if (p == null)
                    continue;
                // With no pick quantity in the line, the scale weight is used; weight is -1 for a
                // plain code, and Math.Max turns that into 0.
                p.pick_qty = line.Length > 1 && line[1].Trim() != "" ? Convert.ToDecimal(line[1]) : Math.Max(weight, 0);
                p.source_qty = line.Length > 2 && line[2].Trim() != "" ? Convert.ToDecimal(line[2]) : 0;
                if (line.Length > 3 && line[3].Trim() != "")
                    p.branch_name = line[3].Trim();
            }
            return PrintItems.Instance.CurrentPrintItemInfoList;
        }

        private static List<string[]> ReadLines(string fileName)
        {
            List<string[]> lines = new List<string[]>();
            // Files are read as UTF-8, blank lines are skipped, and each line is split on tabs, so
            // column 0 is always present.
            foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
            {
                if (line.Trim() != "")
                    lines.Add(line.Split('\t'));
            }
            return lines;
        }

        /// <summary>
        /// Adds the item of a number or sub-code to the tag list (print count 1); null when unknown.
        /// </summary>
        private PrintItemInfo AddItem(string code)
        {
            code = code.Trim();
            // The query matches the code as either an item number or a sub-code. The Select then
            // keeps only exact matches, with quotes doubled for the filter expression, and the
            // first match is used.
            DataTable dt = itemInfoBll.GetItemInfoByNos(new List<string> { code });
            DataRow[] rows = dt.Select("item_no = '" + code.Replace("'", "''") + "' or item_subno = '" + code.Replace("'", "''") + "'");
            if (rows.Length == 0)
                return null;
            DataTable one = dt.Clone();
            one.ImportRow(rows[0]);
            PrintItems.Instance.CurrentPrintItemInfoList.AddDataTableToValue(one);
            // The added item is read back as the list's last entry, so this relies on
            // AddDataTableToValue appending exactly one item for the one-row table.
            return PrintItems.Instance.CurrentPrintItemInfoList[PrintItems.Instance.CurrentPrintItemInfoList.Count - 1];
        }

        /// <summary>
        /// 导出明细: the grid's visible columns, tab separated, with a header line.
        /// </summary>
        private void exportDetail_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> lines = new List<string>();
                List<string> header = new List<string>();
                foreach (DataGridViewColumn col in dataGridView1.Columns)
                {
                    if (col.Visible)
                        header.Add(col.HeaderText);
                }
                lines.Add(string.Join("\t", header));
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if (row.IsNewRow)
                        continue;
                    List<string> cells = new List<string>();
                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.Visible)
                            cells.Add(Convert.ToString(row.Cells[col.Index].Value));
                    }
                    lines.Add(string.Join("\t", cells));
                }
                // A single line means the grid had only the header and no data rows, so nothing is
                // saved.
                if (lines.Count == 1)
                {
                    MessageBox.Show("导出列表为空！", AppInfo.AppName);
                    return;
                }
                using (SaveFileDialog od = new SaveFileDialog())
                {
                    od.Filter = "(*.txt)|*.txt";
                    if (od.ShowDialog() == DialogResult.OK)
                    {
                        FileIO.SetTxtData(lines, od.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        /// <summary>
        /// 手工录入: an item number (a barcode in colour mode) typed into the grid fills the row
        /// with that item; an unknown item or one already in another row empties it again.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // _bManualChanged is true only while the user is typing; it is switched off around
            // programmatic fills so those fills do not run the lookup again.
            if (!_bManualChanged || e.RowIndex < 0)
                return;
            // The key column follows the mode: barcodes in colour mode, item numbers otherwise.
            string column = IsShowColor ? "条码" : "货号";
            if (dataGridView1.Columns[e.ColumnIndex].Name != column)
                return;
            DataGridViewRow dgr = dataGridView1.Rows[e.RowIndex];
            string no = Convert.ToString(dgr.Cells[column].Value).Trim();
            PrintItemInfo item = dgr.DataBoundItem as PrintItemInfo;
            if (no == "" || item == null)
                return;
            try
            {
                // Any result other than -1 from bExists is treated as the number already being in
                // another row.
                if (bExists(e.RowIndex, no, "1") != -1)
                {
                    MessageBox.Show("商品已存在：" + no, AppInfo.AppName);
                    setNullItemInfo(dgr);
                    return;
                }
                // The detail flag follows colour mode, so in colour mode the typed text is looked
                // up as a barcode; only the first row returned is used.
                DataTable dt = itemInfoBll.GetItemInfoByNos(new List<string> { no }, IsShowColor);
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("商品不存在：" + no, AppInfo.AppName);
                    setNullItemInfo(dgr);
                    return;
                }
                // SetValues changes the bound item, and the cell updates that follow would
                // otherwise re-enter this handler.
                _bManualChanged = false;
                PrintItemInfoList.SetValues(item, dt.Rows[0]);
                _bManualChanged = true;
                _isExiststBarcode = true;
                dataGridView1.InvalidateRow(e.RowIndex);
            }
            catch (Exception ex)
            {
                // The flag is restored here too, so an exception does not leave typed entries
                // ignored.
                _bManualChanged = true;
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        private void tlsItemAdd_Click(object sender, EventArgs e)
        {
            AddNewDataRows();
        }

        private void tlsRefresh_Click(object sender, EventArgs e)
        {
            // Passing an empty table refreshes from no rows. Setting the data source to null and
            // then back to the list forces the grid to rebuild its rows.
            RefushBySoure(new DataTable());
            dataGridView1.DataSource = null;
            dataGridView1.DataSource = PrintItems.Instance.CurrentPrintItemInfoList;
        }

        private void tlsAbout_Click(object sender, EventArgs e)
        {
            MessageBox.Show(Text + " " + GetProductVersion(), AppInfo.AppName);
        }

        private void tlsExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region 单据导入
        private void 采购ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each sheet menu passes its sheet kind and window title to SelSheetForm. The
            // price-adjustment and stock-taking scanner imports use their own selectors instead.
            SelSheetForm(SelSheetEmnu.采购单, "采购单");
        }

        private void 采购订单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelSheetForm(SelSheetEmnu.采购订单, "采购订单");
        }

        private void 直调入库单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelSheetForm(SelSheetEmnu.直调入库单, "直调入库单");
        }

        private void 直调出库单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelSheetForm(SelSheetEmnu.直调出库单, "直调出库单");
        }

        private void 存货盘点单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelSheetForm(SelSheetEmnu.存货盘点单, "存货盘点单");
        }

        private void 批发销售单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelSheetForm(SelSheetEmnu.批发销售单, "批发销售单");
        }

        private void 促销单据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelSheetForm(SelSheetEmnu.促销单, "促销单据");
        }

        private void dM促销单据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelSheetForm(SelSheetEmnu.DM促销单, "DM促销单据");
        }

        private void 会员限量特价单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelSheetForm(SelSheetEmnu.会员限量特价单, "会员限量特价单");
        }

        private void 商品调价单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelDebForm("商品调价单");
        }

        private void 从3700盘点机导入ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelPdjForm("从3700盘点机导入");
        }

        private void priceTag_Click(object sender, EventArgs e)
        {
            SelSheetForm(SelSheetEmnu.店E宝价签单, "从店E宝价签单导入");
        }
        #endregion
    }
}
