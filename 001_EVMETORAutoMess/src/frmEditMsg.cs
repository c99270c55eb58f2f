/*
 * Dialog that adds or edits one saved phrase in t_ms_comm_used. The caller sets EditMode, and for
 * an edit also Id, Titel, Type and Content, before showing it. Load copies those values into the
 * text boxes. Save validates the input, writes it with SqlHelper, asks an owning frmSelectMsg to
 * reload its list and closes with OK.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace EVMETOR.AutoMess
{
    /// <summary>
    /// 常用语新增/修改（表 t_ms_comm_used）
    /// </summary>
    public partial class frmEditMsg : Form
    {
        /// <summary>
        /// "New" 新增，"Modify" 修改
        /// </summary>
        public string EditMode { get; set; }

        /// <summary>
        /// Parsed with Convert.ToInt32 when saving an edit, so it must hold an integer id.
        /// </summary>
        public string Id { get; set; }

        public string Titel { get; set; }

        public string Type { get; set; }

        public string Content { get; set; }

        public frmEditMsg()
        {
            InitializeComponent();
        }

        private void frmEditMsg_Load(object sender, EventArgs e)
        {
            // Any value other than exactly "Modify", including null, opens the form as a new
            // entry.
            if (EditMode == "Modify")
            {
                this.Text = "修改常用语";
                this.txtTitle.Text = Titel;
                this.txtType.Text = Type;
                this.txtContent.Text = Content;
            }
            else
            {
                this.Text = "新增常用语";
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only title and content are required; an empty type is saved as an empty string.
            if (string.IsNullOrEmpty(this.txtTitle.Text.Trim()))
            {
                MessageBox.Show("标题不能为空！", GlobalVar.AppName);
                this.txtTitle.Focus();
                return;
            }
            if (string.IsNullOrEmpty(this.txtContent.Text.Trim()))
            {
                MessageBox.Show("内容不能为空！", GlobalVar.AppName);
                this.txtContent.Focus();
                return;
            }
            try
            {
                // Database errors and a non-numeric Id are caught here and shown, and the dialog
                // stays open for another try.
                SaveMsg();
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存常用语失败：" + ex.Message, GlobalVar.AppName);
                return;
            }
            // The owner's list is refreshed only when the dialog was shown with a frmSelectMsg
            // owner; otherwise the save still succeeds without a refresh.
            frmSelectMsg owner = this.Owner as frmSelectMsg;
            if (owner != null)
            {
                owner.GetMsgList();
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 新增或按 id 修改一条常用语
        /// </summary>
        public void SaveMsg()
        {
            // The trimmed text is written back into the properties, so after saving they hold what
            // was stored.
            Titel = this.txtTitle.Text.Trim();
            Type = this.txtType.Text.Trim();
            Content = this.txtContent.Text.Trim();
            if (EditMode == "Modify")
            {
                SqlHelper.ExecuteSql("update t_ms_comm_used set mess_title=@mess_title,mess_content=@mess_content,mess_type=@mess_type where id=@id",
                    new SqlParameter("@mess_title", Titel),
                    new SqlParameter("@mess_content", Content),
                    new SqlParameter("@mess_type", Type),
                    new SqlParameter("@id", Convert.ToInt32(Id)));
            }
            else
            {
                SqlHelper.ExecuteSql("insert into t_ms_comm_used(mess_title,mess_content,mess_type) values(@mess_title,@mess_content,@mess_type)",
                    new SqlParameter("@mess_title", Titel),
                    new SqlParameter("@mess_content", Content),
                    new SqlParameter("@mess_type", Type));
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
