/*
 * Extends the standard WinForms controls with the keyboard and drawing behaviour the data-entry
 * screens use. Buttons, text boxes and the grid can turn Enter into a move to the next control or
 * cell, and a button can also listen on its form for a hotkey. TextBoxEx limits typing to a
 * decimal with a set number of fractional digits, and PanelFrameEx paints a 2-pixel frame or edge
 * line. DataGridViewEx binds a fixed column list to a DataTable, numbers its row headers and shows
 * a separate menu on right-click while it has no rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PubConsole
{
    /// <summary>
    /// 按钮：HotKey 在所在窗体上按下时点击本按钮；EnterToNextCell 时回车跳到下一控件
    /// </summary>
    public class ButtonEx : Button
    {
        public bool EnterToNextCell { get; set; }
        public Keys HotKey { get; set; }
        /// <summary>文字左缩进（像素）</summary>
        public int LabelIndent
        {
            get { return Padding.Left; }
            // Only the left padding changes; top, right and bottom keep their values.
            set { Padding = new Padding(value, Padding.Top, Padding.Right, Padding.Bottom); }
        }
        /// <summary>按钮所属的面板/窗体</summary>
        public Control PanelForm { get; set; }

        /// <summary>
        /// The form whose KeyDown this button currently listens to, kept so the handler can be
        /// removed when the button moves to another form.
        /// </summary>
        private Form _hotKeyForm;

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            var form = FindForm();
            // Hooking is skipped when the form is unchanged, so repeated parent changes never add
            // the handler twice.
            if (form == _hotKeyForm) return;
            if (_hotKeyForm != null) _hotKeyForm.KeyDown -= Form_KeyDown;
            _hotKeyForm = form;
            if (form != null)
            {
                // KeyPreview lets the form see key presses before the focused control does, which
                // the hotkey needs wherever focus is.
                form.KeyPreview = true;
                form.KeyDown += Form_KeyDown;
            }
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes the modifier keys, so a HotKey of Control plus S matches only that
            // exact combination. Hidden or disabled buttons ignore the key.
            if (HotKey != Keys.None && e.KeyData == HotKey && Visible && Enabled)
            {
                PerformClick();
                // Marking the key as handled stops the focused control from also acting on it.
                e.Handled = true;
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (EnterToNextCell && keyData == Keys.Enter)
            {
                // Focus moves forward to the next tab stop among the parent's children, going into
                // nested containers and wrapping at the end. Without a parent, Enter is reported
                // as not handled and the base handling is skipped.
                return Parent != null && Parent.SelectNextControl(this, true, true, true, true);
            }
            return base.ProcessDialogKey(keyData);
        }
    }

    public class RadioButtonEx : RadioButton
    {
    }

    public class LabelEx : Label
    {
    }

    /// <summary>
    /// 输入框：NumericScale 有值时只能输入该小数位数的数字；EnterToNextCell 时回车跳到下一控件
    /// </summary>
    public class TextBoxEx : TextBox
    {
        public bool EnterToNextCell { get; set; }
        public Keys HotKey { get; set; }
        public int? NumericScale { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters such as Backspace always pass, so the user can still delete.
            if (NumericScale.HasValue && !char.IsControl(e.KeyChar))
            {
                // Builds the text as it would be after the keystroke, replacing any selection, so
                // the check sees the real result.
                var text = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.KeyChar.ToString());
                decimal d;
                int dot = text.IndexOf('.');
                // A lone minus sign is allowed so that a negative number can be started. With
                // NumericScale 2, typing 5 after 12.34 gives 12.345, which has three fractional
                // digits, so the key is dropped.
                if ((text != "-" && !decimal.TryParse(text, out d)) || (dot >= 0 && text.Length - dot - 1 > NumericScale.Value))
                    e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (EnterToNextCell && keyData == Keys.Enter)
            {
                return Parent != null && Parent.SelectNextControl(this, true, true, true, true);
            }
            return base.ProcessDialogKey(keyData);
        }
    }

    /// <summary>
    /// 带边框的面板：PicLocation 指定边框线画在框内哪一边
    /// </summary>
    public class PanelFrameEx : UserControl
    {
        public enum PicLocationDefine
        {
            框内顶部,
            框内底部,
            框内四周
        }

        public int PicIndex { get; set; }
        public PicLocationDefine PicLocation { get; set; }
        /// <summary>true 时四周画边框，否则只画 PicLocation 一边</summary>
        public bool TileOrBorderPic { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var r = ClientRectangle;
            // A 2-pixel pen would lose half its width outside the client area at the edge. So the
            // frame is drawn 1 pixel in, and the edge lines sit 1 pixel from the top or bottom.
            using (var pen = new Pen(Color.DimGray, 2))
            {
                // TileOrBorderPic forces the full frame whatever PicLocation says.
                if (TileOrBorderPic || PicLocation == PicLocationDefine.框内四周)
                    e.Graphics.DrawRectangle(pen, 1, 1, r.Width - 2, r.Height - 2);
                else if (PicLocation == PicLocationDefine.框内底部)
                    e.Graphics.DrawLine(pen, 0, r.Height - 1, r.Width, r.Height - 1);
                else
                    e.Graphics.DrawLine(pen, 0, 1, r.Width, 1);
            }
        }
    }

    /// <summary>
    /// 表格：ListColumn 设定列，DtSource + DataBind 绑定数据；行头显示行号；
    /// EnterToNextCell 时回车跳到下一格；无数据时右键菜单为 ContextWhenDataEmpty
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        private List<DataGridViewColumn> _listColumn;

        public DataGridViewEx()
        {
            // Only columns set through ListColumn are shown, and no blank new row is offered.
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
        }

        public bool EnterToNextCell { get; set; }
        public DataTable DtSource { get; set; }
        public bool FooterVisible { get; set; }
        public bool ShowRowNumer { get; set; }
        public bool IsShowRowNumber { get; set; }
        public DataGridViewColumn CurrentColumn { get; set; }
        public ContextMenuStrip ContextWhenDataEmpty { get; set; }

        public List<DataGridViewColumn> ListColumn
        {
            get { return _listColumn; }
            set
            {
                _listColumn = value;
                Columns.Clear();
                // Assigning the list replaces every existing column; null leaves the grid with no
                // columns.
                if (value != null) Columns.AddRange(value.ToArray());
            }
        }

        public void DataBind()
        {
            // Setting DtSource alone shows nothing; the table is bound only when DataBind runs.
            DataSource = DtSource;
        }

        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            // All three switches must be on for row numbers to appear.
            if (ShowRowNumer && IsShowRowNumber && RowHeadersVisible)
            {
                // The row index is zero-based, so the first row shows 1, right-aligned within the
                // header width.
                TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), Font,
                    new Rectangle(e.RowBounds.Left, e.RowBounds.Top, RowHeadersWidth, e.RowBounds.Height), RowHeadersDefaultCellStyle.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // With no rows, a right-click shows the empty-data menu at the pointer and skips the
            // grid's own mouse handling.
            if (e.Button == MouseButtons.Right && ContextWhenDataEmpty != null && Rows.Count == 0)
            {
                ContextWhenDataEmpty.Show(this, e.Location);
                return;
            }
            base.OnMouseDown(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter is turned into Tab both here and in ProcessDataGridViewKey, so it moves to the
            // next cell whichever path the key takes into the grid.
            if (EnterToNextCell && keyData == Keys.Enter)
            {
                return ProcessTabKey(Keys.Tab);
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (EnterToNextCell && e.KeyCode == Keys.Enter)
            {
                return ProcessTabKey(Keys.Tab);
            }
            return base.ProcessDataGridViewKey(e);
        }
    }
}
