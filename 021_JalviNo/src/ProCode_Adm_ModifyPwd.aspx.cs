/*
 * Lets the logged-in operator change their own password. When the connection type is
 * ServerConnSvr, Page_Load disables the page and closes its tab. Otherwise it wires client-side
 * checks onto the save button. btnSave_Click then checks the old password against the stored one
 * and writes the new one, both in the form produced by SIString.Encrypt.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.Model;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;

/// <summary>
///功能：修改操作员密码
///连接服务中心时此功能无效
/// </summary> 
public partial class ProCode_Adm_ModifyPwd : BasePage
{
    /// <summary>
    /// A single business object per page instance serves both the old-password check and the
    /// update.
    /// </summary>
    private EVMETOR.ISHOP4.BLL.SYSOperatorBll _objOperatorBll = new EVMETOR.ISHOP4.BLL.SYSOperatorBll();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //判断是否是连接服务中心电脑
            if (WebHelper.GetConType() == EnumConType.ServerConnSvr)
            {
                divFlow.Disabled = true;
                // The random suffix makes each registration key distinct. The script waits 200 ms,
                // then alerts and calls CloseTabPage.
                System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "ScriptMessKey" + new Random().NextDouble().ToString(), "<script>setTimeout(function(){alert('当前功能不可用!');CloseTabPage(); },200);</script>", false);
                // Returning here skips the focus handlers, the client checks and the operator
                // name, so the disabled page shows none of them.
                return;
            }

            //默认原来密码输入框获得焦点
            txtOperatorPwd.Attributes.Add("onfocus", "this.select()");
            txtNewPwd.Attributes.Add("onfocus", "this.select()");
            txtNewPwd2.Attributes.Add("onfocus", "this.select()");

            //客户端检测：选原跟新密码，校验
            btnSave.Attributes.Add("onclick", "if(document.getElementById('" + txtOperatorPwd.ClientID + "').value==''){document.getElementById('" + txtOperatorPwd.ClientID + "').focus();alert('请输入原密码！');return false;};" +
                "if(document.getElementById('" + txtNewPwd.ClientID + "').value==''){alert('请输入新密码！');document.getElementById('" + txtNewPwd.ClientID + "').focus();return false;};" +
                "if(document.getElementById('" + txtNewPwd2.ClientID + "').value==''){alert('请输入重复新密码！');document.getElementById('" + txtNewPwd2.ClientID + "').focus();return false;};" +
                "if(document.getElementById('" + txtOperatorPwd.ClientID + "').value==document.getElementById('" + txtNewPwd.ClientID + "').value){alert('新密码不能跟原密码一致，请重新输入！');document.getElementById('" + txtNewPwd.ClientID + "').focus();return false;};" +
                "if(document.getElementById('" + txtNewPwd2.ClientID + "').value!=document.getElementById('" + txtNewPwd.ClientID + "').value){alert('新密码跟重复新密码不一致，请重新输入！');document.getElementById('" + txtNewPwd2.ClientID + "').focus();return false;}; ");

            // The onclick script above cancels the postback by returning false when a box is
            // empty, when the new password equals the old one, or when the two new entries differ.
            // Otherwise the click posts back to btnSave_Click.
            txtOperatorPwd.Focus();

            // Shown as the name followed by the id in brackets, e.g. "Admin(1001)".
            txtOperatorName.Text = GVar.OperName + "(" + GVar.OperId + ")";
        }
    }
    //修改操作员密码
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The old password is encrypted the same way as the new one, so ExistsPwd compares
        // encrypted forms. Input is trimmed first, so leading or trailing spaces never count.
        string sOldPwd = SIString.Encrypt(txtOperatorPwd.Text.Trim());

        if (!(_objOperatorBll.ExistsPwd(GVar.OperId, sOldPwd)))
        {
            Alert("原密码不正确，请重新输入！", this.Page);
            txtOperatorPwd.Focus();
            return;
        }

        string sNewPwd = SIString.Encrypt(txtNewPwd.Text.Trim());
        // The 50-character limit applies to the encrypted text, not to what was typed; null counts
        // as length 0.
        if ((sNewPwd ?? "").Length > 50)
        {
            Alert("新密码过长，请修正", this.Page);
            txtNewPwd.Focus();
            return;
        }
        try
        {
            // A failing update is reported by an alert alone; the exception's message is not
            // shown.
            _objOperatorBll.UpdatePwd(GVar.OperId, sNewPwd);
            Alert("修改操作员密码成功！", this.Page);
        }
        catch (Exception)
        {
            Alert("修改操作员密码失败！", this.Page);
        }
    }
}
