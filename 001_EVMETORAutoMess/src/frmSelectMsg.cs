/*
 * A dialog that lists saved common phrases from t_ms_comm_used, filters them through one text box,
 * and passes the chosen phrase's content to a subscriber. On load the grid shows every row. Query
 * runs a LIKE search across title, content and type. Add and Edit open frmEditMsg as a modal child
 * owned by this form, and edits pass it the current row's id, title, type and content. Delete
 * removes the current row by id and then reruns the current filter. OK raises DataArrivalEvent
 * with the current row's trimmed content and closes the form.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace EVMETOR.AutoMess
{
    public partial class frmSelectMsg : Form
    {
        /// <summary>
        /// Subscribers receive the content text of the current row when OK is pressed. If nobody
        /// subscribes, the form just closes.
        /// </summary>
        public delegate void DataArrivalEventHandler(string msg);
        public event DataArrivalEventHandler DataArrivalEvent;
        public frmSelectMsg()
        {
            InitializeComponent();
        }

        private void frmSelectMsg_Load(object sender, EventArgs e)
        {
            this.GetMsgList();
        }

        /// <summary>
        /// Loads all rows with no filter and binds the DataTable. The grid columns pick up id,
        /// mess_title, mess_content and mess_type through their DataPropertyName settings. The
        /// method is public, so other code can reload the grid.
        /// </summary>
        public void GetMsgList()
        {
            DataTable dt = new DataTable();
            ModSqlExecute exc = new ModSqlExecute();

            exc.Add(new SqlTranParm
            {
                strSql = " select * from t_ms_comm_used  ",
                Parm = null
            });

            dt = exc.SelectData();

            this.dgvDetail.DataSource = dt;
        }

        private void dgvDetail_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Draws a 1-based row number into the row header, right-aligned and vertically
            // centred, so row index 0 shows as 1. The header width is cut by 4 pixels to keep the
            // text off the right border.
            Rectangle headerBounds = new Rectangle(e.RowBounds.Location.X, e.RowBounds.Location.Y, this.dgvDetail.RowHeadersWidth - 4, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), this.dgvDetail.RowHeadersDefaultCellStyle.Font, headerBounds, this.dgvDetail.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            frmEditMsg frm = new frmEditMsg();
            frm.Owner = this;
            // EditMode is passed as a plain string: "New" here and "Modify" in both edit paths.
            frm.EditMode = "New"; //新增模式
            frm.ShowDialog();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            //ID => id
            //Title => mess_title
            //Content => mess_content
            //Type => mess_type
            if (this.dgvDetail.Rows == null || this.dgvDetail.Rows.Count <= 0)
            {
                MessageBox.Show("没有需要修改的行！", GlobalVar.AppName); return;
            }
            // The count check above guarantees that a row exists. This second check refuses to
            // edit when the current row is not highlighted.
            if (this.dgvDetail.CurrentRow.Selected == false)
            {
                MessageBox.Show("请选中需要修改的行！", GlobalVar.AppName); return;
            }
            frmEditMsg frm = new frmEditMsg();
            // Convert.ToString turns a null or DBNull cell into an empty string, so Trim does not
            // throw on empty columns.
            frm.Id = Convert.ToString(this.dgvDetail.CurrentRow.Cells["id"].Value).Trim();
            frm.Titel = Convert.ToString(this.dgvDetail.CurrentRow.Cells["mess_title"].Value).Trim();
            frm.Type = Convert.ToString(this.dgvDetail.CurrentRow.Cells["mess_type"].Value).Trim(); ;
            frm.Content = Convert.ToString(this.dgvDetail.CurrentRow.Cells["mess_content"].Value).Trim();
            frm.EditMode = "Modify"; //修改模式
            frm.Owner = this;
            frm.ShowDialog();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            this.GetMsgQuery();
        }

        public void GetMsgQuery()
        {
            string Like;
            // The grey hint text counts as no filter, so pressing Query while the hint is showing
            // lists every row.
            if (this.txtQuery.Text == "可输入标题、内容、类型进行查询")
            {
                Like = "";
            }
            else
            {
                Like = txtQuery.Text.Trim();
            }
            if (string.IsNullOrEmpty(Like))
            {
                Like = string.Empty;
            }
            DataTable dt = new DataTable();
            ModSqlExecute exc = new ModSqlExecute();

            SqlParameter[] SqlParameter = new SqlParameter[] 
            {
                new SqlParameter("@mess_title", SqlDbType.VarChar, 50),
                new SqlParameter("@mess_content", SqlDbType.VarChar,500),
                new SqlParameter("@mess_type", SqlDbType.VarChar,20)
            };

            // The same pattern goes into all three parameters, so one term matches any column. For
            // example, typing abc becomes %abc% and returns rows whose title, content or type
            // contains abc. An empty term gives %%, which matches every non-null value.
            SqlParameter[0].Value = "%" + Like + "%";
            SqlParameter[1].Value = "%" + Like + "%";
            SqlParameter[2].Value = "%" + Like + "%";

            exc.Add(new SqlTranParm
            {
                strSql = " select * from t_ms_comm_used where mess_title like @mess_title or mess_content like @mess_content or mess_type like @mess_type ",
                Parm = SqlParameter
            });

            dt = exc.SelectData();

            dgvDetail.DataSource = dt;
        }

        /// <summary>
        /// Enter and Leave together act as a placeholder. Focus clears the hint and switches to
        /// black text, and leaving the box empty restores the hint in silver.
        /// </summary>
        private void txtQuery_Enter(object sender, EventArgs e)
        {
            if (this.txtQuery.Text == "可输入标题、内容、类型进行查询")
            {
                this.txtQuery.Text = "";
            }
            txtQuery.ForeColor = Color.Black;
        }

        private void txtQuery_Leave(object sender, EventArgs e)
        {
            if (this.txtQuery.Text == "")
            {
                this.txtQuery.Text = "可输入标题、内容、类型进行查询";
                txtQuery.ForeColor = Color.Silver;
            }
        }

        private void txtQuery_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Return in the box runs the same query as the Query button.
            if (e.KeyCode == Keys.Return)
            {
                this.btnQuery_Click(sender, e);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            if (this.dgvDetail.Rows == null || this.dgvDetail.Rows.Count <= 0)
            {
                MessageBox.Show("无数据，不能删除！", GlobalVar.AppName); return;
            }
            if (this.dgvDetail.CurrentRow.Selected == false)
            {
                MessageBox.Show("请选中要删除的行！", GlobalVar.AppName); return;
            }
            if (MessageBox.Show("确认删除？此操作删除不可恢复！", GlobalVar.AppName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    // The id is parsed as a decimal and formatted with the invariant culture, so
                    // the SQL literal always uses a period as the decimal separator. A non-numeric
                    // id throws here and ends in the catch below.
                    decimal delId = Convert.ToDecimal(dgvDetail.CurrentRow.Cells["id"].Value);
                    SqlHelper.ExecuteSql("delete from t_ms_comm_used where id =" + delId.ToString(CultureInfo.InvariantCulture));
                    MessageBox.Show("删除成功！", GlobalVar.AppName);
                    // Reruns the current filter instead of loading every row, so the user's search
                    // stays in place after a delete.
                    this.GetMsgQuery();
                }
                catch (Exception)
                {
                    // Any failure in the conversion, the delete or the reload shows this one
                    // message, and the exception is not shown.
                    MessageBox.Show("删除失败！", GlobalVar.AppName);
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no subscriber or no current row nothing is sent, but the form still closes.
            if (DataArrivalEvent != null && this.dgvDetail.CurrentRow != null)
            {
                this.DataArrivalEvent(Convert.ToString(this.dgvDetail.CurrentRow.Cells["mess_content"].Value).Trim());
            }
            this.Close();
        }

        private void dgvDetail_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            //ID => id
            //Title => mess_title
            //Content => mess_content
            //Type => mess_type
            if (this.dgvDetail.CurrentRow == null) return;
            frmEditMsg frm = new frmEditMsg();
            // Reads CurrentRow rather than the clicked row index. With no current row (an empty
            // grid) nothing opens; the selection check of btnEdit_Click is not made here.
            frm.Id = Convert.ToString(this.dgvDetail.CurrentRow.Cells["id"].Value).Trim();
            frm.Titel = Convert.ToString(this.dgvDetail.CurrentRow.Cells["mess_title"].Value).Trim();
            frm.Type = Convert.ToString(this.dgvDetail.CurrentRow.Cells["mess_type"].Value).Trim(); ;
            frm.Content = Convert.ToString(this.dgvDetail.CurrentRow.Cells["mess_content"].Value).Trim();
            frm.EditMode = "Modify"; //修改模式
            frm.Owner = this;
            frm.ShowDialog();
        }

    }
}
