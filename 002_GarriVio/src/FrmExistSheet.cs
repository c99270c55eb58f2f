/*
 * Dialog that shows a table of sheets and lets the user pick one sheet number, which the caller
 * reads from SNo after the form closes. A double-click, or OK on the current row, reads the
 * sheet_no column and closes the form. Cancel closes it with SNo left unset. Select-all writes 1
 * into the flag column of every row of the bound table, and the caller sees that change through
 * SheetDt.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GarriVio
{
    public partial class FrmExistSheet : Form
    {
        private DataTable sheetDt;
        private string sNo;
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
         
        public FrmExistSheet(DataTable SheetDt)
        {
            InitializeComponent();
            sheetDt = SheetDt;
        }

        private void FrmExistSheet_Load(object sender, EventArgs e)
        {
            // A null or empty table leaves the grid unbound, so select-all then returns without
            // doing anything.
            if (sheetDt != null && sheetDt.Rows.Count > 0)
            {
                datag.DataSource = sheetDt;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (datag.CurrentRow == null)
                return;
            // Reuses the double-click handler, which reads Cells[1]; in the designer's column
            // order that cell is sheet_no.
            datag_CellDoubleClick(sender, new DataGridViewCellEventArgs(1, datag.CurrentRow.Index));
        }

        private void btnEsc_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnAll_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show("确认是否选择所有已上传未引入的单据？", " ",
                 MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                DataTable dt = datag.DataSource as DataTable;
                if (dt == null)
                    return;
                foreach (DataRow r in dt.Rows)
                {
                    r["flag"] = "1";
                    dt.AcceptChanges();
                }
            }
        }

        private void datag_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || datag.Rows[e.RowIndex].Cells[1].Value == null)
                return;
            this.SNo = datag.Rows[e.RowIndex].Cells[1].Value.ToString().Trim();
            this.Close();
        }

       
    }
}
