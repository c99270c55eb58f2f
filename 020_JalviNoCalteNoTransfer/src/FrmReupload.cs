/*
 * Lets an operator pick a date range and, only while the server reports a re-upload time still in
 * the future, marks every sale paid in that range as unsent again in sale.db. The button handler
 * checks the server value first. It then calls ResetFlows with whole-day bounds and shows how many
 * payment rows were reset. ResetFlows runs all four updates in one SQLite transaction, so they
 * succeed or fail together.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using EVMETOR.Common.DB;
using JalviNo.eShop.Pos.ApiServiceClient;

namespace JalviNo.CalteNo.Transfer
{
    /// <summary>
    /// 批量重传: while the head office has the till in repair (re_upload_flag, a time still ahead),
    /// the sales of the chosen days in sale.db are marked unsent again, so the upload loop sends
    /// them once more.
    /// </summary>
    public class FrmReupload : Form
    {
        private readonly ApiService _apiService;
        private readonly DateTimePicker dtpBegin = new DateTimePicker();
        private readonly DateTimePicker dtpEnd = new DateTimePicker();
        private readonly Button btnOk = new Button();

        public FrmReupload(ApiService apiService)
        {
            _apiService = apiService;
            this.Text = "批量重传";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(300, 110);
            dtpBegin.Format = DateTimePickerFormat.Short;
            dtpBegin.Location = new Point(20, 20);
            dtpBegin.Size = new Size(120, 21);
            dtpEnd.Format = DateTimePickerFormat.Short;
            dtpEnd.Location = new Point(160, 20);
            dtpEnd.Size = new Size(120, 21);
            btnOk.Text = "重传";
            btnOk.Location = new Point(205, 65);
            btnOk.Size = new Size(75, 23);
            btnOk.Click += btnOk_Click;
            this.Controls.Add(dtpBegin);
            this.Controls.Add(dtpEnd);
            this.Controls.Add(btnOk);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string reUploadTime = _apiService.Create("GetDBSystemValue", "Pos").AddPrameter("systemId", "re_upload_flag").AddPrameter("strSystemValue", string.Empty).Result<string>();
            DateTime time;
            // An empty or unparsable value, or a time that is now or already past, blocks the
            // reset.
            if (!DateTime.TryParse(reUploadTime, out time) || time <= DateTime.Now)
            {
                MessageBox.Show("POS机不在重传状态！", this.Text);
                return;
            }
            // The end is the day after the end picker's date, so the half-open range covers the
            // whole last day. The same day in both pickers gives exactly 24 hours, and a begin
            // after the end matches nothing and returns 0.
            int count = ResetFlows(Application.StartupPath + "\\sale.db", dtpBegin.Value.Date, dtpEnd.Value.Date.AddDays(1));
            MessageBox.Show(string.Format("已重置{0}条流水，将在下次传输时重新上传！", count), this.Text);
        }

        /// <summary>
        /// Clears com_flag on the four tables UpdateFlow marks, for the flows paid in [begin, end);
        /// returns the number of pay rows reset.
        /// </summary>
        public static int ResetFlows(string path, DateTime begin, DateTime end)
        {
            SqlLiteHelper helper = new SqlLiteHelper();
            SQLiteTransaction tran = null;
            try
            {
                helper.ConnectionString = "Data Source=" + path + ";Emulator=True;Encoding=UTF8;";
                helper.OpenLite();
                tran = helper.Conn.BeginTransaction();
                // Sales are chosen by their payment time in t_rm_payflow, and datetime() on both
                // sides makes the comparison by time rather than by raw text.
                const string flows = "(SELECT flow_no FROM t_rm_payflow WHERE datetime(oper_date) >= datetime(@begin) AND datetime(oper_date) < datetime(@end))";
                int count = 0;
                foreach (string table in new[] { "t_rm_saleflow", "t_wx_lottery_his", "t_rm_saleflow_noacc", "t_rm_payflow" })
                {
                    // count is overwritten on each pass, so the returned value is the row count
                    // for t_rm_payflow only because that table comes last.
                    count = helper.ExecuteSql(tran, "UPDATE " + table + " SET com_flag = '0' WHERE flow_no IN " + flows,
                        new SQLiteParameter("@begin", begin.ToString("yyyy-MM-dd HH:mm:ss")), new SQLiteParameter("@end", end.ToString("yyyy-MM-dd HH:mm:ss")));
                }
                tran.Commit();
                return count;
            }
            catch
            {
                // tran is null when opening or BeginTransaction failed, leaving nothing to undo;
                // otherwise rollback means no table keeps a partial reset.
                if (tran != null)
                    tran.Rollback();
                throw;
            }
            finally
            {
                // The connection is closed on success and on failure alike.
                helper.CloseLite();
            }
        }
    }
}
