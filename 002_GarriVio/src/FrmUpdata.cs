using System;
using System.Data;
using System.Windows.Forms;
using GarriVio.Bll;
using GarriVio.Com;

namespace GarriVio
{
    /// <summary>
    /// 上传数据 for the SX3700/SX3700+ scanners: the scanner tool (inventorymachin) leaves the
    /// scanned sheets in t_im_pdjin; this form lists the ones not yet imported for the current
    /// warehouse, shows a sheet's rows, and turns the chosen sheet into a document through
    /// ItemInfoBll.CreatePdjSheet, then shows the rows the database refused (GetPdjErr).
    /// </summary>
    public partial class FrmUpdata : FrmParent
    {
        // Document types offered, with the codes the sheet procedure takes.
        private static readonly string[] sheetNames = { "存货盘点单", "采购收货单", "采购退货单", "直调入库单", "直调出库单", "批发销售单", "批发退货单" };
        private static readonly string[] sheetCodes = { "CR", "PI", "RO", "DI", "DO", "SO", "RI" };

        public FrmUpdata()
        {
            InitializeComponent();
            this.Text = GlobalVar.AppTitle;
            cmbSheetType.Items.AddRange(sheetNames);
        }

        private void FrmUpdata_Load(object sender, EventArgs e)
        {
            try
            {
                cbbCheckNo.DisplayMember = "sheet_no";
                cbbCheckNo.ValueMember = "sheet_no";
                cbbCheckNo.DataSource = BillBll.GetCheckNo(GlobalVar.Stock_no).DefaultView;
                cmbSheetType.SelectedIndex = 0;
                LoadSheets();
            }
            catch (Exception ex)
            {
                MessageBox.Show("加载设置信息出错：" + ex.Message, GlobalVar.AppTitle);
            }
        }

        private void LoadSheets()
        {
            dgvDetail.DataSource = null;
            dgvSheet.DataSource = ItemInfoBll.ExistSheet();
        }

        private string SelectedSheetNo()
        {
            if (dgvSheet.CurrentRow == null)
                return "";
            DataRowView row = dgvSheet.CurrentRow.DataBoundItem as DataRowView;
            return row == null ? "" : row["sheet_no"].ToString().Trim();
        }

        private void cmbSheetType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a stocktaking sheet is tied to a check batch.
            cbbCheckNo.Enabled = cmbSheetType.SelectedIndex == 0;
        }

        private void dgvSheet_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            dgvDetail.DataSource = ItemInfoBll.GetPdjSheet(SelectedSheetNo());
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            string sheetNo = SelectedSheetNo();
            if (sheetNo == "")
            {
                lblMessage.Text = "请选择上传的单据！";
                return;
            }
            string sheetType = sheetCodes[cmbSheetType.SelectedIndex];
            string checkNo = sheetType == "CR" ? SIString.TryStr(cbbCheckNo.SelectedValue, "") : "";
            if (sheetType == "CR" && checkNo == "")
            {
                lblMessage.Text = "请选择盘点批次！";
                return;
            }
            try
            {
                // The supplier or branch of the document is the one the scanner stored with the
                // sheet's first row.
                DataTable dtDetail = ItemInfoBll.GetPdjSheet(sheetNo);
                string suOrBranchNo = dtDetail.Rows.Count > 0 ? SIString.TryStr(dtDetail.Rows[0]["sup_no"]).Trim() : "";
                int code = 0;
                string result = "";
                new ItemInfoBll().CreatePdjSheet(sheetType, GlobalVar.Stock_no, suOrBranchNo, checkNo, sheetNo, ref code, ref result);
                lblMessage.Text = "[" + code + "]" + result;
                LoadSheets();
                dgvDetail.DataSource = ItemInfoBll.GetPdjErr(sheetNo);
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog("生成单据：" + ex.Message);
                MessageBox.Show(ex.Message, GlobalVar.AppTitle);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
