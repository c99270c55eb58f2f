/*
 * Drives the dialog for composing or viewing a notice, taking the mode from the type query value.
 * Type 3 shows an existing notice read-only, 2 loads one and labels the form as a copy, and 1
 * starts a blank form. Loading goes through setDate, which fills the fields and marks the notice
 * read for the login branch. Saving expands or normalises the recipient branch list, checks that
 * every branch exists, and inserts one record together with that list. Close shuts the dialog and
 * refreshes the opener.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using EVMETOR.Common;

public partial class ProCode_Amd_SystemMsgInput : BasePage
{
    protected HtmlForm form1;
    protected ScriptManager ScriptManager1;
    protected UpdatePanel UpdatePanel1;
    protected TextBox hidItem;
    protected TextBox hidBtnState;
    protected Label lblTitle;
    protected TextBox oper_name;
    protected TextBox oper_date;
    protected Controls_UCBaseCode txtTo;
    protected TextBox msg_subject;
    protected TextBox msg_detail;
    protected Button btnInsert;
    protected Button btnSave;
    protected Button btnClose;

    SYSMailmsgInfoBll _sysMailMsgBll = new SYSMailmsgInfoBll();
    t_sys_mailmsg_info model = new t_sys_mailmsg_info(); 
    BDBranchInfoBll _dbBranchInfoBll = new BDBranchInfoBll();

    static string supcustFlag = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            InitUI();
            // View mode needs type_id; without it nothing is loaded and no field is locked.
            if (Request.QueryString["type"] == "3")
            {
                if (!string.IsNullOrEmpty(Request.QueryString["type_id"]))
                {
                    hidItem.Text = Request.QueryString["type_id"];
                    lblTitle.Text = "查看";
                    txtTo.objNo.ReadOnly = true;
                    txtTo.objImage.Disabled = true;
                    msg_subject.ReadOnly = true;
                    msg_detail.ReadOnly = true;
                    btnInsert.Enabled = false;
                    setDate(hidItem.Text.Trim());
                }
            }
            else if (Request.QueryString["type"] == "2")
            {
                hidItem.Text = Request.QueryString["type_id"];
                setDate(hidItem.Text.Trim());
                CopyAdd();
            }
            else if (Request.QueryString["type"] == "1")
            {
                NewToControl();
            }

            // The client checks run in the order recipient, subject, detail. The first empty field
            // raises an alert, takes focus and returns false, which cancels the save postback.
            // Control attributes are kept in view state, so setting them on the first load is
            // enough.
            string strJs = "var list = new Array('" + oper_name.ClientID + "||发布人', '" + oper_date.ClientID + "||日期', '" + msg_subject.ClientID + "||公告标题') ; ";
            strJs += "      if (document.getElementById('" + txtTo.objNo.ClientID + "').value == '') ";
            strJs += "     {";
            strJs += "         alert('收件门店不能为空!');document.getElementById('" + txtTo.objNo.ClientID + "').focus();";
            strJs += "         return false; ";
            strJs += "     }";
            strJs += "     else if (document.getElementById('" + msg_subject.ClientID + "').value == '') ";
            strJs += "     {";
            strJs += "        alert('公告标题不能为空!');document.getElementById('" + msg_subject.ClientID + "').focus();";
            strJs += "         return false; ";
            strJs += "     }";
            strJs += "     else if (document.getElementById('" + msg_detail.ClientID + "').value == '') ";
            strJs += "     {";
            strJs += "        alert('公告内容不能为空!');document.getElementById('" + msg_detail.ClientID + "').focus();";
            strJs += "         return false; ";
            strJs += "     }";
            btnSave.Attributes.Add("onclick", strJs);
        }
    }

    public void InitUI()
    {
    }

    private void NewToControl()
    {
        // Operator and date are shown disabled, and the save handler takes them from GVar.OperId
        // and the current time rather than from these boxes.
        oper_name.Text = GVar.OperId;
        oper_date.Text = PubClass.FormatDate(System.DateTime.Now);
        txtTo.objNo.Text = "";
        txtTo.objName.Text = "";
        txtTo.objTextShow.Text = "";
        msg_subject.Text = "";
        msg_detail.Text = "";
        oper_name.Enabled = false;
        oper_date.Enabled = false;
        btnSave.Enabled = true;
    }

    private void CopyAdd()
    {
        lblTitle.Text = "复制新增";
    }

    private void ControlToModel()
    {
        model.oper_date = EVMETOR.Common.SIString.TryDateTime(oper_date.Text);
        model.oper_id = oper_name.Text;
        model.msg_branch = txtTo.objNo.Text;
        model.msg_subject = msg_subject.Text;
        model.msg_detail = msg_detail.Text;
    }

    private void setDate(string typeId)
    {       
        btnSave.Enabled = false;

        // Only the first row is read, and save stays off for any loaded notice. With no row the
        // fields keep their values, yet the notice is still marked read for the login branch.
        DataTable table = _sysMailMsgBll.GetMailMsg(typeId);
        if (table.Rows.Count > 0)
        {
            oper_name.Text = table.Rows[0]["oper_id"].ToString();
            oper_date.Text = table.Rows[0]["oper_date"].ToString();
            txtTo.objNo.Text = table.Rows[0]["msg_branch"].ToString();
            txtTo.objName.Text = table.Rows[0]["msg_branchName"].ToString();
            msg_subject.Text = table.Rows[0]["msg_subject"].ToString();
            msg_detail.Text = table.Rows[0]["msg_detail"].ToString();
        }

        //保存已读标记
        _sysMailMsgBll.SetHasRead(typeId, GVar.LoginBranchNo);
    }



    protected void btnInsert_Click(object sender, EventArgs e)
    {
        hidItem.Text = "";
        NewToControl();
    }

    protected void btnCopy_Click(object sender, EventArgs e)
    {
        CopyAdd();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Any case-sensitive occurrence of ALL means every branch, so both ALL and 001,ALL become
        // *.
        string branch_nos = txtTo.objNo.Text.IndexOf("ALL") > -1 ? "*" : txtTo.objNo.Text;     //获取机构

        string newBranch_nos = "";      //新的门店集合变量
        if (branch_nos == "*")          //如果是*,新门店集合变量赋相应的值
        {
            DataTable dt = _dbBranchInfoBll.SelectBranch();
            if (dt.Rows.Count > 0)
            {
                // Each branch_no gets a trailing comma, so rows 001 and 002 give 001,002,.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    newBranch_nos = newBranch_nos + dt.Rows[i]["branch_no"].ToString() + ",";
                }
            }
        }
        else                            //否则新集合变量加","
        {
            // Adds a missing trailing comma, so 001,002 becomes 001,002,. An empty value would
            // make Substring throw, which the client check normally prevents.
            if (branch_nos.Substring(branch_nos.Length - 1, 1) != ",") branch_nos += ",";
            newBranch_nos = branch_nos;
        }

        // An empty expansion, such as when the branch table has no rows, stops here.
        if (string.IsNullOrEmpty(newBranch_nos.Trim()))
        {
            Alert("收件门店编号不能为空！", Page);
            return;
        }

        // The trailing comma leaves an empty last entry, which is skipped. Entries are not
        // trimmed, so 001, 002 tests " 002". The first unknown branch stops the save before
        // anything is inserted.
        foreach (string branchNo in newBranch_nos.Split(','))
        {
            if (!string.IsNullOrEmpty(branchNo) && !_dbBranchInfoBll.BranchExist(branchNo))
            {
                Alert("收件门店编号输入错误！", Page);
                return;
            }
        }

        DateTime curr = DateTime.Now;
        // toBranch keeps the text as typed, e.g. ALL, while the expanded list is passed to
        // InsertMailMsg separately.
        t_sys_mailmsg_info info = new t_sys_mailmsg_info() { oper_id = GVar.OperId, msg_from = GVar.LoginBranchNo, msg_subject = msg_subject.Text, oper_date = curr, msg_detail = msg_detail.Text, toBranch = txtTo.objNo.Text };

        if (_sysMailMsgBll.InsertMailMsg(info, newBranch_nos))
        {
            Alert("发布成功！", Page);
            // Disabling save after success keeps the same notice from being published twice from
            // this dialog.
            btnSave.Enabled = false;
        }
        else
        {
            Alert("发布失败！", Page);
        }
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        // Closes the dialog and clicks the opener's refresh button by its literal client id. If
        // that fails, the opener is reloaded with a random filter value appended.
        ScriptManager.RegisterStartupScript(Page, GetType(), "SHOW", "<script> parent.close();try{parent.document.getElementById('ctl00_MPContent_btnRefresh').click();}catch(e){parent.document.location.href = parent.document.location.href  + '?filter='+Math.random();}</script>", false);
    }
}
