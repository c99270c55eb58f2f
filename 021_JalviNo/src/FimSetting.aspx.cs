/*
 * Edits three finance settings kept as system values. Two yes/no radio pairs store "1" or "0", and
 * a text box holds Fim_external_acc. Show loads them on the first request. Save writes the form
 * back, and SetDefault writes fixed values and then calls Show again so the form matches.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EVMETOR.ISHOP4.BLL;

public partial class ProCode_Fim_FimSetting : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.SaveCheck();
            this.Show();
        }
        RegisterJs("SetDivHegith(2, '', 'divQuery');$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", Page);
    }
    public void SaveCheck()
    {
        // Adds a browser-side check that runs when the day-count box loses focus.
        this.txtBalDayNum.Attributes.Add("onblur", "checkObject(this,2)");
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        this.Save();
    }
    protected void btnDefault_Click(object sender, EventArgs e)
    {
        this.SetDefault();
    }    
    public void Show()
    {
        try
        {
            // A missing value counts as "0". Anything other than "0" selects the Yes button.
            if (PubClass.GetSystemValue("Fim_can_balance", "0").Equals("0"))
            {
                this.rdoAutoBalacneY.Checked = false;
                this.rdoAutoBalacneN.Checked = true;
            }
            else
            {
                this.rdoAutoBalacneY.Checked = true;
                this.rdoAutoBalacneN.Checked = false;
            }
            if (PubClass.GetSystemValue("Fim_pay_atonce", "0").Equals("0"))
            {
                this.rdoPayAtonceY.Checked = false;
                this.rdoPayAtonceN.Checked = true;
            }
            else
            {
                this.rdoPayAtonceY.Checked = true;
                this.rdoPayAtonceN.Checked = false;
            }

            // Read without a default, then trimmed into the day-count box.
            string FimExternalAcc = PubClass.GetSystemValue("Fim_external_acc");

            this.txtBalDayNum.Text = FimExternalAcc.Trim();
        
        }
        catch (Exception ex)
        {
            Alert("数据展示失败！\n" + ex.Message, Page);
        }
    }
    public void SetDefault()
    {
        try
        {
            // The defaults are: balance off, pay at once on, and "10" for the external-account
            // value.
            PubClass.SetSystemValue("Fim_can_balance", "0");
            PubClass.SetSystemValue("Fim_pay_atonce", "1");
            PubClass.SetSystemValue("Fim_external_acc", "10");
            // Reloads the form from the stored values so it shows the defaults just written.
            Show();
            Alert("还原默认成功！", Page); 
        }
        catch (Exception ex)
        {
            Alert("还原默认失败！\n" + ex.Message, Page); 
        }
    }
    public void Save()
    {
        try
        {
            if (this.rdoAutoBalacneY.Checked)
            {
                // Only the Yes button is checked. If neither button is selected, "0" is stored.
                PubClass.SetSystemValue("Fim_can_balance", "1");
            }
            else
            {
                PubClass.SetSystemValue("Fim_can_balance", "0");
            }
            if (this.rdoPayAtonceY.Checked)
            {
                PubClass.SetSystemValue("Fim_pay_atonce", "1");
            }
            else
            {
                PubClass.SetSystemValue("Fim_pay_atonce", "0");
            }
            string FimExternalAcc = this.txtBalDayNum.Text.Trim();

            // The trimmed text is stored as entered. The server does no numeric check, only the
            // browser's onblur check.
            PubClass.SetSystemValue("Fim_external_acc", FimExternalAcc);
            
            Alert("保存成功！", Page);
        }
        catch (Exception ex)
        {
            Alert("保存失败！\n" + ex.Message, Page);
        }
    }  
}
