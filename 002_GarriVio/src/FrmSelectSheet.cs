/*
 * The caller sets SheetDt before showing the form, and Load binds it only when it has rows. OK and
 * a double-click both go through SelectRow, which copies the trimmed sheetNo cell into SNo and
 * closes. Cancel closes without touching SNo.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GarriVio
{
    /// <summary>
    /// 单据选择: lists the sheets read from the scanner (columns sheetNo, suNo, sheetType) and
    /// returns the chosen sheet number in SNo; SNo stays null when the user closes without a choice.
    /// </summary>
    public partial class FrmSelectSheet : FrmParent
    {
        private DataTable sheetDt;
        private string sNo;
        private string sheetType;
        public DataTable SheetDt
        {
            get { return sheetDt; }
            set { sheetDt = value; }
        }
        public string SNo
        {
            get { return sNo; }
            set { sNo = value; }
        }

        public FrmSelectSheet(string sheetType)
        {
            InitializeComponent();
            this.sheetType = sheetType;
        }

        private void FrmSelectSheet_Load(object sender, EventArgs e)
        {
            this.Text = "单据选择[" + sheetType + "]";
            // With no rows the grid stays unbound, so OK finds no current row and does nothing.
            if (sheetDt != null && sheetDt.Rows.Count > 0)
            {
                datag.DataSource = sheetDt;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (datag.CurrentRow == null)
                return;
            SelectRow(datag.CurrentRow.Index);
        }

        private void datag_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            SelectRow(e.RowIndex);
        }

        private void SelectRow(int rowIndex)
        {
            // The cell is read by column name, so it does not depend on column order. A null cell
            // leaves the form open with SNo unchanged.
            object value = datag.Rows[rowIndex].Cells[sheetNo.Name].Value;
            if (value == null)
                return;
            this.SNo = value.ToString().Trim();
            this.Close();
        }

        private void btnEsc_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
