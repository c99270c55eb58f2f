/*
 * Query fills the sheet grid for the chosen days and empties the detail grid. Clicking a sheet row
 * loads that sheet's rows, keyed by its cBill and nSubType cells. Re-upload walks whatever table
 * the detail grid holds and passes each ticked row's ID to UpdateBuseFlag, so it works only after
 * a sheet click. Every BillAccessBll call is wrapped, so a failure is logged and shown rather than
 * thrown.
 */
using System;
using System.Data;
using System.Windows.Forms;
using GarriVio.AccessBll;
using GarriVio.Com;

namespace GarriVio
{
    /// <summary>
    /// 重扫/重新上传 for the scanners that work through SCANINFO.mdb: lists the sheets already
    /// transferred in a date range, shows a sheet's scan rows, and puts the ticked rows back to
    /// pending, so the next transfer run (FrmMain's timer) sends them again.
    /// </summary>
    public partial class FrmReUpload : FrmParent
    {
        public FrmReUpload()
        {
            InitializeComponent();
            this.Text = GlobalVar.AppTitle;
            dtpBegin.Value = DateTime.Today;
            dtpEnd.Value = DateTime.Today;
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                // Cleared first so an earlier sheet's rows never sit beside a new list, and
                // re-upload does nothing until a sheet is clicked.
                dgvDetail.DataSource = null;
                // .Date drops the time part, so today to today passes two midnights.
                dgvSheet.DataSource = BillAccessBll.GetAllSheetList(dtpBegin.Value.Date, dtpEnd.Value.Date);
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog("查询已上传单据：" + ex.Message);
                MessageBox.Show(ex.Message, GlobalVar.AppTitle);
            }
        }

        private void dgvSheet_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks give a row index of -1.
            if (e.RowIndex < 0)
                return;
            DataRowView row = dgvSheet.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (row == null)
                return;
            try
            {
                dgvDetail.DataSource = BillAccessBll.GetSheetDetail(row["cBill"].ToString(), row["nSubType"].ToString());
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog("查询单据明细：" + ex.Message);
                MessageBox.Show(ex.Message, GlobalVar.AppTitle);
            }
        }

        private void btnReUpload_Click(object sender, EventArgs e)
        {
            // Null until a sheet has been clicked since the last query.
            DataTable dt = dgvDetail.DataSource as DataTable;
            if (dt == null)
                return;
            // Commits a checkbox still in edit, so its tick reaches the DataTable before the loop
            // reads it.
            dgvDetail.EndEdit();
            int n = 0;
            try
            {
                foreach (DataRow r in dt.Rows)
                {
                    // IsChecked is compared as lower-case text, so a bool true and the string
                    // "True" both count. && short-circuits, so only ticked rows are updated, and n
                    // counts those the update reported as done.
                    if (SIString.TryStr(r["IsChecked"]).ToLower() == "true" && BillAccessBll.UpdateBuseFlag(SIString.TryInt(r["ID"])))
                        n++;
                }
            }
            catch (Exception ex)
            {
                // The loop stops at the first exception: rows already updated stay updated and no
                // count is shown.
                Gfunc.WriteLog("重新上传：" + ex.Message);
                MessageBox.Show(ex.Message, GlobalVar.AppTitle);
                return;
            }
            MessageBox.Show("共 " + n + " 条记录将在下次处理时重新上传。", GlobalVar.AppTitle);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
