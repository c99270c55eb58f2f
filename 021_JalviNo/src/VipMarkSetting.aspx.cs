/*
 * Edits two system settings, "auto_alloc_sale" and "no_auto_alloc_sale", that control automatic
 * assignment of salesmen to members; each is stored as a slash-separated string. ShowData reads
 * both values, ticks the matching radio buttons and fills the text boxes. It then calls the radio
 * handlers directly so that the enabled state of the inputs matches. btnSave_Click validates each
 * section, builds its string, writes it through PubClass.SetSystemValue, logs an operation entry
 * and reloads the data. A separate button runs the assignment at once through CommonBLL.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.Common;

public class ProCode_Vip_VipMarkSetting : BasePage
{
    protected RadioButton rdoAllocateY;
    protected RadioButton rdoAllocateN;
    protected TextBox txtAllocateBegin;
    protected TextBox txtAllocateEnd;
    protected TextBox txtAllocateNum;
    protected CheckBox chkContainsDefaultSaleMan;
    protected Button btnAutoAllocSale;
    protected RadioButton rdoNoAllocateY;
    protected RadioButton rdoNoAllocateN;
    protected TextBox txtNoAllocateDay;
    protected TextBox txtNoAllocateNum;
    protected Button btnAutoNoAllocSale;
    protected Button btnSave;
    protected Button btnClose;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ShowData();
        }
        // Runs on every request, postbacks included, so the client layout script is registered
        // again after each round trip.
        RegisterJs("SetDivHegith(2, '', 'divQuery',50);", this.Page);
    }   

    /// <summary>
    /// Each radio handler acts only when its own button is checked, so the Y handler only enables
    /// the inputs and the N handler only disables them.
    /// </summary>
    protected void rdoAllocateY_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoAllocateY.Checked)
        {
            txtAllocateBegin.Enabled = true;
            txtAllocateEnd.Enabled = true;
            txtAllocateNum.Enabled = true;
            btnAutoAllocSale.Enabled = true;
        }
    }

    protected void rdoAllocateN_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoAllocateN.Checked)
        {
            txtAllocateBegin.Enabled = false;
            txtAllocateEnd.Enabled = false;
            txtAllocateNum.Enabled = false;
            btnAutoAllocSale.Enabled = false;
        }
    }

    /// <summary>
    /// The first section is written and logged before the second is validated. An alert in the
    /// second section therefore returns after the first value has already been saved.
    /// </summary>
    public void btnSave_Click(object sender, EventArgs e)
    {
        string operation = "会员分配设置";
        string operation_content = string.Empty;
        string operation_type = "U";
        string operation_obj = string.Empty;

        string tableName = "t_sys_system";
        try
        {
            //自动分配营销员启用
            string value = string.Empty;
            // An enabled section requires a begin date, an end date and a count, checked in that
            // order. The first failure alerts, focuses its box and stops the save.
            if (rdoAllocateY.Checked)
            {
                if (string.IsNullOrWhiteSpace(txtAllocateBegin.Text))
                {
                    Alert("自动分配营销员启用后，开始日期不可为空！", this.Page);
                    txtAllocateBegin.Focus();
                    return;
                }
                if (string.IsNullOrWhiteSpace(txtAllocateEnd.Text))
                {
                    Alert("自动分配营销员启用后，结束日期不可为空！", this.Page);
                    txtAllocateEnd.Focus();
                    return;
                }
                if (string.IsNullOrWhiteSpace(txtAllocateNum.Text))
                {
                    Alert("自动分配营销员启用后，次数不可为空！", this.Page);
                    txtAllocateNum.Focus();
                    return;
                }
                int iNum = 0;
                // A non-numeric count leaves iNum at 0, so it fails the greater-than-zero check
                // instead of throwing.
                int.TryParse(txtAllocateNum.Text.Trim(), out iNum);
                if (iNum < 1)
                {
                    Alert("自动分配营销员启用后，次数必须大于0！", this.Page);
                    txtAllocateNum.Focus();
                    return;
                }
                DateTime dBegin, dEnd;
                if (!DateTime.TryParse(txtAllocateBegin.Text.Trim(), out dBegin))
                {
                    Alert("自动分配营销员启用后，开始日期格式不正确！", this.Page);
                    txtAllocateBegin.Focus();
                    return;
                }
                if (!DateTime.TryParse(txtAllocateEnd.Text.Trim(), out dEnd))
                {
                    Alert("自动分配营销员启用后，结束日期格式不正确！", this.Page);
                    txtAllocateEnd.Focus();
                    return;
                }
                // Both dates are rewritten as yyyy-MM-dd, so the stored string and the text boxes
                // share one format whatever the user typed.
                txtAllocateBegin.Text = dBegin.ToString("yyyy-MM-dd");
                txtAllocateEnd.Text = dEnd.ToString("yyyy-MM-dd");
                // The stored layout is 1/begin/end/count/flag, where the last part is "1" when the
                // default salesman is included and "0" otherwise. A disabled setting is stored as
                // plain "0".
                value = string.Format("1/{0}/{1}/{2}/{3}", txtAllocateBegin.Text,txtAllocateEnd.Text,txtAllocateNum.Text,chkContainsDefaultSaleMan.Checked?"1":"0");
            }
            else
            {
                value = "0";
            }
            PubClass.SetSystemValue("auto_alloc_sale", value);
            // The log text repeats the same four parts after the enabled label, or shows the
            // disabled label when the setting is off.
            operation_content = "自动分配营销员设置：" + (rdoAllocateY.Checked ? string.Format("启用,值为：{0}/{1}/{2}/{3}", txtAllocateBegin.Text, txtAllocateEnd.Text, txtAllocateNum.Text, chkContainsDefaultSaleMan.Checked ? "1" : "0") : "不启用");
            operation_obj = rdoAllocateY.Checked ? "启用" : "不启用";
            PubClass.GetOperLog(operation, operation_content, operation_type, operation_obj, tableName, "后台数据库日志");
           
            //未分配会员自动分配营销员启用
            string value2 = string.Empty;
            if (rdoNoAllocateY.Checked)
            {
                                
                if (string.IsNullOrWhiteSpace(txtNoAllocateDay.Text))
                {
                    Alert("未分配会员自动分配营销员启用后，天数不可为空！", this.Page);
                    txtNoAllocateDay.Focus();
                    return;
                }
                if (string.IsNullOrWhiteSpace(txtNoAllocateNum.Text))
                {
                    Alert("未分配会员自动分配营销员启用后，次数不可为空！", this.Page);
                    txtNoAllocateNum.Focus();
                    return;
                }
                int iNum = 0;
                // Days and count are parsed separately, with iNum reset to 0 before each, so a
                // non-numeric or below-1 value in either box stops the save with its own alert.
                int.TryParse(txtNoAllocateDay.Text.Trim(), out iNum);
                if (iNum < 1)
                {
                    Alert("未分配会员自动分配营销员启用后，天数必须大于0！", this.Page);
                    txtNoAllocateDay.Focus();
                    return;
                }
                iNum = 0;
                int.TryParse(txtNoAllocateNum.Text.Trim(), out iNum);
                if (iNum < 1)
                {
                    Alert("未分配会员自动分配营销员启用后，次数必须大于0！", this.Page);
                    txtNoAllocateNum.Focus();
                    return;
                }
                // The stored layout is 1/days/count; for example, 30 days and 2 times gives
                // "1/30/2", while a disabled setting is "0".
                value2 = string.Format("1/{0}/{1}", txtNoAllocateDay.Text, txtNoAllocateNum.Text);                 
            }
            else
            {
                value2 = "0";
            }
            PubClass.SetSystemValue("no_auto_alloc_sale", value2);
            operation_content = "未分配会员自动分配营销员设置：" + (rdoNoAllocateY.Checked ? string.Format("启用,值为：{0}/{1}", txtNoAllocateDay.Text, txtNoAllocateNum.Text) : "不启用");
            operation_obj = rdoNoAllocateY.Checked ? "启用" : "不启用";
            PubClass.GetOperLog(operation, operation_content, operation_type, operation_obj, tableName, "后台数据库日志");           
            
            // The success alert is registered before ShowData reloads the values from the system
            // settings, so the form then shows what was actually stored.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW15", "<script>alert('保存成功!');</script>", false);
            ShowData();
        }
        catch (Exception er)
        {
            // The exception message passes through JavaScriptStringEncode, so quotes or line
            // breaks in it cannot break the alert script.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW16", "<script>alert('保存失败!\\n" + HttpUtility.JavaScriptStringEncode(er.Message) + "');</script>", false);
        }
    }

    /// <summary>
    /// Runs the assignment immediately. A false result is reported as "no records updated" rather
    /// than as an error.
    /// </summary>
    protected void btnAutoAllocSale_Click(object sender, EventArgs e)
    {
        bool bRst = CommonBLL.AutoAllocationSaleman();

        if (bRst)
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW17", "<script>alert('操作成功!');</script>", false);
            return;
        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW18", "<script>alert('没有记录更新!');</script>", false);
            return;
        }
    }

    /// <summary>
    /// 展示数据
    /// </summary>
    private void ShowData()
    {
        try
        {
            string value = PubClass.GetSystemValue("auto_alloc_sale", "0");
            // Any value other than "0" or empty counts as enabled. Parts are read by position
            // after splitting on '/', with index 0 as the enabled marker. Each part is applied
            // only if present, so a short string leaves the remaining boxes unchanged.
            if (!value.Equals("0") && !string.IsNullOrEmpty(value))
            {
                rdoAllocateY.Checked = true;
                rdoAllocateY_CheckedChanged(rdoAllocateY, null);

                if (value.IndexOf('/') > -1)
                {
                    string[] vStrs = value.Split('/');
                    if (vStrs.Length > 1)
                    {
                        txtAllocateBegin.Text = vStrs[1];
                    }
                    if (vStrs.Length > 2)
                    {
                        txtAllocateEnd.Text = vStrs[2];
                    }
                    if (vStrs.Length > 3)
                    {
                        txtAllocateNum.Text = vStrs[3];
                    }
                    if (vStrs.Length > 4)
                    {
                        chkContainsDefaultSaleMan.Checked = vStrs[4].Equals("1");
                    }
                }
                else
                {
                    // An enabled value without any '/' falls back to a range from today to the day
                    // before the same date next month, and the count is cleared.
                    txtAllocateBegin.Text = DateTime.Today.ToString("yyyy-MM-dd");
                    txtAllocateEnd.Text = DateTime.Today.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd");
                    txtAllocateNum.Text = string.Empty;
                }
            }
            else
            {
                // With the setting off, the date boxes still get the default range even though the
                // N handler then disables them.
                txtAllocateBegin.Text = DateTime.Today.ToString("yyyy-MM-dd");
                txtAllocateEnd.Text = DateTime.Today.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd");
                rdoAllocateN.Checked = true;
                rdoAllocateN_CheckedChanged(rdoAllocateN, null);
            }

            string value2 = PubClass.GetSystemValue("no_auto_alloc_sale", "0");
            // The same rule applies here: only "0" or empty means disabled, and parts 1 and 2 are
            // the days and the count.
            if (!value2.Equals("0") && !string.IsNullOrEmpty(value2))
            {
                rdoNoAllocateY.Checked = true;
                rdoNoAllocateY_CheckedChanged(rdoNoAllocateY, null);

                if (value2.IndexOf('/') > -1)
                {
                    string[] vStrs = value2.Split('/');
                    if (vStrs.Length > 1)
                    {
                        txtNoAllocateDay.Text = vStrs[1];
                    }
                    if (vStrs.Length > 2)
                    {
                        txtNoAllocateNum.Text = vStrs[2];
                    }
                   
                }
                else
                {
                    txtNoAllocateDay.Text = string.Empty;
                    txtNoAllocateNum.Text = string.Empty;
                }
            }
            else
            {
                // A disabled setting clears both boxes before the N handler disables them.
                txtNoAllocateDay.Text = string.Empty;
                txtNoAllocateNum.Text = string.Empty;               
                rdoNoAllocateN.Checked = true;
                rdoNoAllocateN_CheckedChanged(rdoNoAllocateN, null);
            }

        }
        catch
        {
            // Any failure while reading or parsing shows one generic alert and leaves the controls
            // filled only as far as they got.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SHOW", "<script>alert('数据展示出错!');</script>", false);
        }
    }

    /// <summary>
    /// Mirrors the first section's handlers for the days box, the count box and the run-now button.
    /// </summary>
    protected void rdoNoAllocateY_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoNoAllocateY.Checked)
        {
            txtNoAllocateDay.Enabled = true;
            txtNoAllocateNum.Enabled = true;
            btnAutoNoAllocSale.Enabled = true;
        }
    }

    protected void rdoNoAllocateN_CheckedChanged(object sender, EventArgs e)
    {
        if (rdoNoAllocateN.Checked)
        {
            txtNoAllocateDay.Enabled = false;
            txtNoAllocateNum.Enabled = false;
            btnAutoNoAllocSale.Enabled = false;
        }
    }
}
