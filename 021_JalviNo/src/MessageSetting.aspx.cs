/*
 * Edits which message supplier the system uses, along with its gateway address and credentials. On
 * the first load SetAll copies the stored link_net_* and mess_supplier settings into the form and
 * picks the matching drop-down index. SetDpDown then derives the ID row's visibility and the
 * gateway address from that selection, which replaces the address SetAll loaded. Changing the
 * drop-down applies the same mapping and also clears the credential boxes. btnSave_Click writes
 * six settings through PubClass.SetSystemValue and reports success only when every write returned
 * true.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JalviNo.CalteNo.Web;

public partial class ProCode_Sms_MessageSetting : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            // The order matters: SetDpDown reads DpSupcustName.SelectedValue, and SetAll sets it
            // from the stored supplier.
            SetAll();
            SetDpDown();
            
        }
    }
    /// <summary>
    /// 控制ID出现与隐藏
    /// </summary>
    /// <param name="bFlag"></param>
    protected void SetIDVisible(bool bFlag)
    {
        // trID is a server-side HtmlTableRow, so when it is hidden the row and txtID are left out
        // of the rendered HTML entirely.
        trID.Visible = bFlag;
    }
    protected void DpSupcustName_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Exactly one supplier value shows the ID row; every other selection hides it.
        if (DpSupcustName.SelectedValue == "三三得玖")
        {
            SetIDVisible(true);
        }
        else
        {
            SetIDVisible(false);
        }

        // Clears the previous supplier's user, password and ID so they are not saved against the
        // new one, and resets txtEnd to its default text.
        txtLonger.Text = "";
        txtPwd.Text = "";
        txtEnd.Text = "演示商城";
        txtID.Text = "";//下拉框选中项变化清空ID框

        // Each of the four known values maps to a fixed gateway address; any other value leaves
        // the address empty.
        if (DpSupcustName.SelectedValue == "吉信通")
        {
            txtUrl.Text = "http://service.winic.org:8009/sys_port/gateway/?";
        }
        else if(DpSupcustName.SelectedValue == "久宁短信")
        {
         
            txtUrl.Text = "http://sdk.entinfo.cn:8061/webservice.asmx/mdsmssend?";
        }
        else if (DpSupcustName.SelectedValue == "三三得玖")
        {
           
            txtUrl.Text = "http://GATEWAY.IEMS.NET.CN/GsmsHttp?"; 
        }
        else if (DpSupcustName.SelectedValue == "快易通")
        {
            txtUrl.Text = "http://sdk2.entinfo.cn/z_send.aspx?";
        }
        else
        {
           
            txtUrl.Text = "";
        }


    }


    /// <summary>
    /// Uses the same mapping as the selection-changed handler but clears nothing, so the stored
    /// user, password and ID loaded by SetAll stay in place.
    /// </summary>
    public void SetDpDown()
    {
        if (DpSupcustName.SelectedValue == "三三得玖")
        {
            SetIDVisible(true);
        }
        else
        {
            SetIDVisible(false);
        }

        if (DpSupcustName.SelectedValue == "吉信通")
        {
            txtUrl.Text = "http://service.winic.org:8009/sys_port/gateway/?";
        }
        else if (DpSupcustName.SelectedValue == "久宁短信")
        {

            txtUrl.Text = "http://sdk.entinfo.cn:8061/webservice.asmx/mdsmssend?";
        }
        else if (DpSupcustName.SelectedValue == "三三得玖")
        {

            txtUrl.Text = "http://GATEWAY.IEMS.NET.CN/GsmsHttp?";
        }
        else if (DpSupcustName.SelectedValue == "快易通")
        {
            txtUrl.Text = "http://sdk2.entinfo.cn/z_send.aspx?";
        }
        else
        {
          
            txtUrl.Text = "";
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string url = txtUrl.Text.ToString();
        // SelectedValue, not the item text, is stored as mess_supplier, and SetAll later compares
        // it against the four known values.
        string name = DpSupcustName.SelectedValue;//下拉框用SelectValue获取标记

        string user = txtLonger.Text;
        string pass = txtPwd.Text;
        string id = txtID.Text;//三三得玖供应商要求设置ID参数。

        // Only this field is trimmed and has its single quotes doubled; the other values are
        // stored exactly as entered.
        string endChar = txtEnd.Text.Trim().Replace("'", "''");




        // All six writes run before any result is checked, so a failed write does not stop the
        // ones after it.
        bool isupUrl = PubClass.SetSystemValue("mess_supplier", name);
        bool ishttpUrl = PubClass.SetSystemValue("link_net_ref", url);
        bool isSetuser = PubClass.SetSystemValue("link_net_user", user);
        bool ispass = PubClass.SetSystemValue("link_net_pass", pass);
        bool isend = PubClass.SetSystemValue("link_net_messname", endChar);
        bool isid = PubClass.SetSystemValue("link_net_id", id);//存ID
      



        // Success needs all six flags true. Any false flag falls through to the failure alert, but
        // the writes that did succeed stay stored.
        if (isupUrl == true)
        {
            if (ishttpUrl == true)
            {
                if (isSetuser == true)
                {
                    if (ispass == true)
                    {
                        if (isend == true)
                        {
                            if (isid == true)
                            {
                                txtPwd.Text = PubClass.GetSystemValue("link_net_pass") == "" ? "" : PubClass.GetSystemValue("link_net_pass");
                                // ASP.NET does not render a password-mode TextBox's Text, so
                                // setting the value attribute directly is what puts the stored
                                // password into the rendered box.
                                txtPwd.Attributes.Add("value", PubClass.GetSystemValue("link_net_pass"));
                                BasePage.Alert("保存成功!", this.Page);
                                return;
                            }
                        }
                    }
                }
            }
        }
        BasePage.Alert("保存失败！!", this.Page);
        
    }
    
    /// <summary>
    /// Missing keys load as empty text, except txtEnd, which falls back to the same default text
    /// the selection handler uses.
    /// </summary>
    public void SetAll()
    {
        txtUrl.Text = PubClass.GetSystemValue("link_net_ref", "");
        txtLonger.Text = PubClass.GetSystemValue("link_net_user", "");
        txtPwd.Text = PubClass.GetSystemValue("link_net_pass", "");
        txtEnd.Text = PubClass.GetSystemValue("link_net_messname", "");
        if (string.IsNullOrEmpty(txtEnd.Text))
        {
            txtEnd.Text = "演示商城";
        }
        txtID.Text = PubClass.GetSystemValue("link_net_id", "");//取ID

        // "NONE" is the fallback when the key is missing, so a missing supplier lands in the last
        // branch.
        string mess_supplier = PubClass.GetSystemValue("mess_supplier", "NONE");

        //供应商设置


        if (mess_supplier == "吉信通")
        {
            // Indexes 0 to 3 assume the drop-down lists the four known suppliers in this order.
            // Every other value selects index 4, so the list needs at least five items or setting
            // SelectedIndex throws ArgumentOutOfRangeException.
            DpSupcustName.SelectedIndex = 0;

        }
        else if (mess_supplier == "久宁短信")
        {
            DpSupcustName.SelectedIndex = 1;


        }
        else if (mess_supplier == "三三得玖")
        {
          

            DpSupcustName.SelectedIndex = 2;
        }
        else if (mess_supplier == "快易通")
        {


            DpSupcustName.SelectedIndex = 3;
        }
        else 
        {
          
            DpSupcustName.SelectedIndex = 4;
        }
       

        // Renders the stored password into the box on the first load, just as btnSave_Click does
        // after a save.
        txtPwd.Attributes.Add("value", PubClass.GetSystemValue("link_net_pass"));
      

    }
    
    
}
