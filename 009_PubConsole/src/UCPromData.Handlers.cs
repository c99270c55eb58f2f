/*
 * Detail grid of the promotion-sheet editor. It builds columns for the current detail type, keeps
 * one DataTable bound to the grid, and fills rows from PromSheetMasterBll lookups. Rows come from
 * typing a code, the choice dialog, a file import or a blank Add, and every path rejects duplicate
 * or unknown codes. Bulk changes set _isFormmuala so CellValueChanged skips per-cell work. Begin
 * and end edit are routed through InsCellBeginEdit and InsCellEndEdit, whose default handlers are
 * the private overloads with matching signatures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PubConsole
{
    // The handlers, columns and data half of the promotion-sheet detail editor.
    public partial class UCPromData
    {
        #region 明细列
        /// <summary>
        /// 按界面类型生成列：第一列为编码（录入后带出资料），数值列按价格/数量格式显示
        /// </summary>
        private List<DataGridViewColumn> SetDetailSheetColumns()
        {
            // Other handlers find columns by name (code, name, prom_price, buy_qty, send_qty,
            // sale_price), so a renamed column silently drops out of import, formula and lookup.
            var cols = new List<DataGridViewColumn>();
            switch (_typeFlag)
            {
                case PromDataType.ItemCls:
                    cols.Add(Col("code", "类别编码")); cols.Add(Col("name", "类别名称"));
                    break;
                case PromDataType.ItemPP:
                    cols.Add(Col("code", "品牌编码")); cols.Add(Col("name", "品牌名称"));
                    break;
                case PromDataType.ClsPP:
                    cols.Add(Col("code", "品牌编码")); cols.Add(Col("name", "品牌名称")); cols.Add(Col("cls_no", "类别编码"));
                    break;
                case PromDataType.RangeAll:
                    cols.Add(Col("code", "系列编码")); cols.Add(Col("name", "系列名称")); cols.Add(Col("prom_price", "折扣"));
                    break;
                case PromDataType.SendGift:
                    cols.Add(Col("code", "礼品类型")); cols.Add(Col("name", "礼品名称")); cols.Add(Col("prom_price", "金额")); cols.Add(Col("send_qty", "数量"));
                    break;
                default:
                    // All item-like types share these four base columns. MainItem adds the promo
                    // price and buy quantity, and SendItem adds a send quantity.
                    cols.Add(Col("code", "商品编码")); cols.Add(Col("name", "商品名称")); cols.Add(Col("unit_no", "单位")); cols.Add(Col("sale_price", "售价"));
                    if (_typeFlag == PromDataType.MainItem) { cols.Add(Col("prom_price", "促销价")); cols.Add(Col("buy_qty", "数量")); }
                    if (_typeFlag == PromDataType.SendItem) cols.Add(Col("send_qty", "赠送数量"));
                    break;
            }
            // When NeedRowId is set, row_id is placed first, so code moves to the second position.
            if (NeedRowId) cols.Insert(0, Col("row_id", "行号"));
            return cols;
        }

        private static DataGridViewColumn Col(string name, string header)
        {
            // DataPropertyName equals Name, so each column binds to the DataTable column of the
            // same name that SourceTable creates.
            return new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name, HeaderText = header, Width = name == "name" ? 200 : 100 };
        }

        /// <summary>
        /// These columns get the decimal type in SourceTable and are the only ones the formula
        /// button writes directly.
        /// </summary>
        private static readonly string[] NumberColumns = { "sale_price", "prom_price", "buy_qty", "send_qty", "row_id" };

        /// <summary>
        /// 设置列的显示：名称、单位、售价只读；价格、数量按系统格式；折扣类规则(D 开头)的促销价列改称折扣；前 frozen 列冻结
        /// </summary>
        private void SetDataGridViewColumns(DataGridViewEx dgv, string layoutKey, int frozen)
        {
            // layoutKey is the form name followed by the rule number. With a key of _frmName +
            // 'DA', ruleNo is 'DA', which starts with D, so the price header becomes the discount
            // label.
            string ruleNo = layoutKey.StartsWith(_frmName) ? layoutKey.Substring(_frmName.Length) : layoutKey;
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                col.ReadOnly = col.Name == "name" || col.Name == "unit_no" || col.Name == "sale_price" || col.Name == "row_id";
                if (col.Name == "sale_price" || col.Name == "prom_price")
                    col.DefaultCellStyle.Format = _spCon.SParam.PriceFormat;
                if (col.Name == "buy_qty" || col.Name == "send_qty")
                    col.DefaultCellStyle.Format = _spCon.SParam.NumberFormat;
                if (col.Name == "prom_price" && ruleNo.StartsWith("D"))
                    col.HeaderText = "折扣";
                // Freezing follows column order from the left, so the frozen count includes row_id
                // when it is present.
                col.Frozen = col.Index < frozen;
            }
        }

        /// <summary>
        /// 数据表（按当前列），没有时新建并绑定
        /// </summary>
        private DataTable SourceTable()
        {
            // The table is built once from the grid's current columns. If the columns change
            // later, _dtSource must be reset to null for the table to be rebuilt.
            if (_dtSource == null)
            {
                _dtSource = new DataTable();
                foreach (DataGridViewColumn col in dgvData.Columns)
                {
                    _dtSource.Columns.Add(col.Name, NumberColumns.Contains(col.Name) ? typeof(decimal) : typeof(string));
                }
                dgvData.DtSource = _dtSource;
                dgvData.DataBind();
            }
            return _dtSource;
        }

        /// <summary>
        /// 把查到的资料写入一行
        /// </summary>
        private static void FillRow(DataRow row, DataRow info)
        {
            foreach (DataColumn c in info.Table.Columns)
            {
                // Only columns that both tables share are copied, and null values are skipped. The
                // lookup's code, name, unit_no and sale_price fill matching columns, and other
                // values in the row are left as they were.
                if (row.Table.Columns.Contains(c.ColumnName) && info[c] != DBNull.Value) row[c.ColumnName] = info[c];
            }
        }

        /// <summary>
        /// 按编码新增一行，已有或查不到时返回 false
        /// </summary>
        private bool AddCode(string code)
        {
            var dt = SourceTable();
            // The duplicate check ignores case and the spaces around the input, so 'a01 ' is
            // treated as an existing 'A01'.
            if (dt.Select().Any(r => SISString.TryStr(r["code"]).ToUpper() == code.Trim().ToUpper())) return false;
            var info = _bll.GetChoice(_typeFlag, code);
            if (info == null) return false;
            var row = dt.NewRow();
            FillRow(row, info);
            // Numbered as count + 1 before the row is added, so the third row gets 3.
            if (NeedRowId) row["row_id"] = dt.Rows.Count + 1;
            dt.Rows.Add(row);
            _isChange = true;
            return true;
        }
        #endregion

        #region 按钮
        private void btnImport_Click(object sender, EventArgs e)
        {
            // 每行：编码，可带 逗号 分隔的促销价和数量
            using (var dlg = new OpenFileDialog { Filter = "文本文件(*.txt;*.csv)|*.txt;*.csv|所有文件(*.*)|*.*" })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                int ok = 0, bad = 0;
                foreach (var line in File.ReadAllLines(dlg.FileName, Encoding.Default))
                {
                    // Fields are separated by a comma or tab: the first is the code, the second
                    // the promo price, and the third the buy quantity. Each field is written only
                    // when the table has that column.
                    var parts = line.Split(',', '\t');
                    if (parts[0].Trim() == "") continue;
                    // Blank lines are skipped without being counted; duplicates and unknown codes
                    // are counted as bad.
                    if (!AddCode(parts[0])) { bad++; continue; }
                    ok++;
                    // AddCode has just appended a row, so the last row is the one to fill.
                    var row = _dtSource.Rows[_dtSource.Rows.Count - 1];
                    if (parts.Length > 1 && _dtSource.Columns.Contains("prom_price")) row["prom_price"] = SISString.TryDec(parts[1]);
                    if (parts.Length > 2 && _dtSource.Columns.Contains("buy_qty")) row["buy_qty"] = SISString.TryDec(parts[2]);
                }
                MessageBox.Show(string.Format("导入 {0} 条，{1} 条重复或资料不存在。", ok, bad), "导入");
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (_dtSource == null || _dtSource.Rows.Count == 0) return;
            using (var dlg = new SaveFileDialog { Filter = "CSV 文件(*.csv)|*.csv", FileName = _frmName + RuleNo + ".csv" })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                var sb = new StringBuilder();
                // The header line uses the grid's header texts; the rows follow in the same column
                // order.
                sb.AppendLine(string.Join(",", dgvData.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)));
                foreach (DataRow row in _dtSource.Rows)
                {
                    // Each value is read by grid column name, so every grid column must exist in
                    // _dtSource.
                    sb.AppendLine(string.Join(",", dgvData.Columns.Cast<DataGridViewColumn>().Select(c => SISString.TryStr(row[c.Name]))));
                }
                File.WriteAllText(dlg.FileName, sb.ToString(), Encoding.Default);
            }
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            // 选择窗：按关键字查询，可多选，确定后加入明细
            using (var frm = new Form { Text = "选择", Size = new Size(520, 420), StartPosition = FormStartPosition.CenterParent })
            {
                var txtKey = new TextBox { Dock = DockStyle.Top };
                var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
                var btnOk = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                // Every keystroke reruns the fuzzy search and replaces the grid's data.
                txtKey.TextChanged += (s, a) => grid.DataSource = _bll.GetChoices(_typeFlag, txtKey.Text);
                frm.Controls.Add(grid);
                frm.Controls.Add(txtKey);
                frm.Controls.Add(btnOk);
                frm.AcceptButton = btnOk;
                grid.DataSource = _bll.GetChoices(_typeFlag, string.Empty);
                // The dialog is parented to FrmProm when it is set, and otherwise to the
                // containing form; cancelling adds nothing.
                if (frm.ShowDialog((IWin32Window)FrmProm ?? FindForm()) != DialogResult.OK) return;
                foreach (DataGridViewRow row in grid.SelectedRows)
                {
                    // Each selected code goes through AddCode, so duplicates and unknown codes are
                    // skipped without a message.
                    AddCode(SISString.TryStr(row.Cells["code"].Value));
                }
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            var dt = SourceTable();
            var row = dt.NewRow();
            if (NeedRowId) row["row_id"] = dt.Rows.Count + 1;
            dt.Rows.Add(row);
            _isChange = true;
            // The new row is expected to show as the grid's last row. Editing starts in its code
            // cell, and the end-edit handler then resolves the typed code.
            int index = dgvData.Rows.Count - 1;
            int codeCol = dgvData.Columns["code"].Index;
            dgvData.CurrentCell = dgvData.Rows[index].Cells[codeCol];
            dgvData.BeginEdit(true);
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            if (dgvData.CurrentRow == null || _dtSource == null) return;
            var view = dgvData.CurrentRow.DataBoundItem as DataRowView;
            if (view == null) return;
            // Delete followed by AcceptChanges removes the row outright instead of leaving a
            // deleted row in the table.
            view.Row.Delete();
            _dtSource.AcceptChanges();
            if (NeedRowId)
            {
                // Renumbers from 1, so deleting row 2 of 1, 2, 3 leaves 1, 2.
                for (int i = 0; i < _dtSource.Rows.Count; i++) _dtSource.Rows[i]["row_id"] = i + 1;
            }
            _isChange = true;
        }

        /// <summary>
        /// 赋值公式：输入一个值赋给当前数值列的所有行；以 * 开头时按售价乘该值（如 *0.8）
        /// </summary>
        private void btnFormaula_Click(object sender, EventArgs e)
        {
            if (_dtSource == null || dgvData.CurrentCell == null) return;
            var colName = dgvData.Columns[dgvData.CurrentCell.ColumnIndex].Name;
            // If the current column is not a writable number column, the target falls back to
            // prom_price, or to send_qty when there is no prom_price.
            if (!NumberColumns.Contains(colName) || dgvData.Columns[colName].ReadOnly) colName = _dtSource.Columns.Contains("prom_price") ? "prom_price" : "send_qty";
            if (!_dtSource.Columns.Contains(colName)) return;
            var input = AskValue(dgvData.Columns[colName].HeaderText);
            if (input == null) return;
            // '*0.8' sets each row to sale_price × 0.8 rounded to two places, so 12.50 gives
            // 10.00. Without a sale_price column, the * is dropped and 0.8 is set as a flat value.
            bool byPrice = input.StartsWith("*") && _dtSource.Columns.Contains("sale_price");
            decimal val = SISString.TryDec(input.TrimStart('*'));
            // Suppresses CellValueChanged during the loop; finally clears the flag even if an
            // assignment throws.
            _isFormmuala = true;
            try
            {
                foreach (DataRow row in _dtSource.Rows)
                {
                    row[colName] = byPrice ? Math.Round(SISString.TryDec(row["sale_price"]) * val, 2) : val;
                }
            }
            finally
            {
                _isFormmuala = false;
            }
            _isChange = true;
        }

        /// <summary>
        /// 赋值公式(无门槛)：所有行的数量门槛置 0
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            if (_dtSource == null || !_dtSource.Columns.Contains("buy_qty")) return;
            _isFormmuala = true;
            // Sets every row's buy_qty to zero under the same suppression flag.
            foreach (DataRow row in _dtSource.Rows) row["buy_qty"] = 0m;
            _isFormmuala = false;
            _isChange = true;
        }

        /// <summary>
        /// 调价参考：显示/隐藏当前商品的参考价格
        /// </summary>
        private void btnRela_Click(object sender, EventArgs e)
        {
            // Works as a toggle: a second click, or having no current row, hides the panel and
            // gives the grid the full height.
            if (ucItemRela.Visible || dgvData.CurrentRow == null)
            {
                ucItemRela.Visible = false;
                pnlGvData.Height = Height - pnlGvData.Location.Y - 2;
                return;
            }
            ucItemRela.DtRela = _bll.GetItemRela(SISString.TryStr(dgvData.CurrentRow.Cells["code"].Value));
            ucItemRela.InIt();
            // The grid is shrunk to end just above the reference panel so that the two do not
            // overlap.
            pnlGvData.Height = ucItemRela.Location.Y - pnlGvData.Location.Y - 2;
            ucItemRela.Visible = true;
            ucItemRela.BringToFront();
        }

        private string AskValue(string caption)
        {
            using (var frm = new Form { Text = "赋值：" + caption, Size = new Size(300, 110), StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                var txt = new TextBox { Dock = DockStyle.Top };
                var ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                frm.Controls.Add(txt);
                frm.Controls.Add(ok);
                frm.AcceptButton = ok;
                // Returns the trimmed text only on OK with non-blank input; cancel or blank input
                // gives null, and callers then do nothing.
                return frm.ShowDialog((IWin32Window)FrmProm ?? FindForm()) == DialogResult.OK && txt.Text.Trim() != "" ? txt.Text.Trim() : null;
            }
        }
        #endregion

        #region 表格事件
        private void dgvData_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            _curRIndex = e.RowIndex;
            _curCIndex = e.ColumnIndex;
        }

        private void dgvData_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Saved so that the default end-edit handler can restore the code when the lookup
            // fails.
            _backUpData = dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            // When InsCellBeginEdit is not assigned, no begin-edit rule applies and every cell
            // stays editable.
            InsCellBeginEdit?.Invoke(e, e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// 默认：已带出资料的行不能改编码
        /// </summary>
        private void dgvData_CellBeginEdit(DataGridViewCellCancelEventArgs e, int curRow, int curCol)
        {
            _curRIndex = curRow;
            _curCIndex = curCol;
            // A row whose name is filled already holds looked-up data, so its code is locked;
            // blank rows can still take a code.
            if (dgvData.Columns[curCol].Name == "code" && SISString.TryStr(dgvData.Rows[curRow].Cells["name"].Value) != "")
            {
                e.Cancel = true;
            }
        }

        private void dgvData_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            InsCellEndEdit?.Invoke(e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// 默认：录入编码后带出资料，查不到或重复时恢复原值
        /// </summary>
        private void dgvData_CellEndEdit(int curRow, int curCol)
        {
            if (dgvData.Columns[curCol].Name != "code") return;
            var view = dgvData.Rows[curRow].DataBoundItem as DataRowView;
            var code = SISString.TryStr(dgvData.Rows[curRow].Cells[curCol].Value);
            if (view == null || code == "") return;
            var info = _bll.GetChoice(_typeFlag, code);
            // Another row with the same code, ignoring case, counts as a duplicate; the edited row
            // itself is excluded.
            bool dup = _dtSource.Select().Any(r => r != view.Row && SISString.TryStr(r["code"]).ToUpper() == code.ToUpper());
            if (info == null || dup)
            {
                // Puts back the value saved at begin edit, or DBNull when there was none.
                view.Row["code"] = _backUpData ?? DBNull.Value;
                MessageBox.Show(dup ? "编码已存在：" + code : "资料不存在：" + code, "提示");
                return;
            }
            // Copying name, unit and price into the bound row also makes the begin-edit rule lock
            // this code afterwards.
            FillRow(view.Row, info);
            _isChange = true;
        }

        private void dgvData_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // 双击空白编码格打开选择
            if (e.RowIndex >= 0 && !dgvData.ReadOnly && dgvData.Columns[e.ColumnIndex].Name == "code"
                && SISString.TryStr(dgvData.Rows[e.RowIndex].Cells[e.ColumnIndex].Value) == "")
            {
                btnChoose_Click(sender, e);
            }
        }

        private void dgvData_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // 勾选列点击后立即提交
            if (e.RowIndex >= 0 && dgvData.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
            {
                // Without this, a checkbox value reaches the row only when the cell loses focus;
                // committing now raises CellValueChanged at once.
                dgvData.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dgvData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // 赋值公式批量改值时不逐格处理
            if (_isFormmuala || e.RowIndex < 0) return;
            _isChange = true;
        }
        #endregion
    }
}
