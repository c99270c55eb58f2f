/*
 * Lets the user edit the interval for automatic message sending. On the first request SetText
 * fills txtSendTime from the first row that _mub.SelectMessSet returns. btnSave_Click checks the
 * box and then writes every message setting back through PubClass.SetMessSystemValue. Both methods
 * read Rows[0] without checking, so they need SelectMessSet to return at least one row; an empty
 * table makes them throw.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using JalviNo.CalteNo.Web;

public partial class ProCode_Sms_AutoSendMessage : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first GET loads the box from storage; on postbacks view state keeps what the
        // user typed so btnSave_Click can read it.
        if (!IsPostBack)
        {
            SetText();
        }
        // Registered on every request, postbacks included, so the client-side height call runs
        // again after each round trip.
        RegisterJs("SetDivHegith(1, '', 'divQuery');", Page);
    }
    EVMETOR.ISHOP4.BLL.MSCommUsedBll _mub = new EVMETOR.ISHOP4.BLL.MSCommUsedBll();

    /// <summary>
    /// 保存
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The seven other settings are read here so they can be written back unchanged; only
        // auto_time takes a new value. The local names do not match their columns (consumer_auto
        // holds card_little), but each value goes back under the key it was read from.
        DataTable dtSet = _mub.SelectMessSet();
        string supcust_no = dtSet.Rows[0]["consumer_auto"].ToString();
        string supcust_no1 = dtSet.Rows[0]["vip"].ToString();
        string supcust_no2 = dtSet.Rows[0]["savecard_pay"].ToString();
        string card_name = dtSet.Rows[0]["acc_num"].ToString();
        string card_name1 = dtSet.Rows[0]["card_save"].ToString();
        string consumer_auto = dtSet.Rows[0]["card_little"].ToString();
        string sum_num1 = dtSet.Rows[0]["daysum"].ToString();
        string stime = "";

        int sendTime;
        // Only a whole number other than zero passes; "", "abc" and "0" show the alert and return
        // before anything is written. For example, " 15 " parses to 15 and stime becomes "15".
        if (int.TryParse(txtSendTime.Text.Trim(), out sendTime) && sendTime != 0)
        {

            stime = txtSendTime.Text.Trim();

        }
        else
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "draggablemess1", "<script>alert('短信发送间隔时间不能为0！')</script>", false);
            return;

        }



        // The keys are written one by one, so an exception partway through leaves the earlier keys
        // already updated while the catch reports the failure.
        try
        {
            PubClass.SetMessSystemValue("acc_num", card_name);
            PubClass.SetMessSystemValue("vip", supcust_no1);
            PubClass.SetMessSystemValue("consumer_auto", supcust_no);
            PubClass.SetMessSystemValue("daysum", sum_num1);
            PubClass.SetMessSystemValue("savecard_pay", supcust_no2);
            PubClass.SetMessSystemValue("card_save", card_name1);
            PubClass.SetMessSystemValue("card_little", consumer_auto);
            PubClass.SetMessSystemValue("auto_time", stime);


            BasePage.Alert("保存成功！", this.Page);
        }
        catch (Exception ex)
        {
            BasePage.Alert("保存失败！\n" + ex.Message, this.Page);
        }
        // Runs after both success and failure, so the box always shows the stored auto_time rather
        // than the typed text.
        SetText();

    }

    /// <summary>
    /// Sets txtSendTime from the auto_time column of the first settings row.
    /// </summary>
    public void SetText()
    {
        DataTable dt = new DataTable();
        dt = _mub.SelectMessSet();
        string sum_num1 = dt.Rows[0]["daysum"].ToString();
        string[] sum_2 = sum_num1.Split('/');
        string supcust_no = dt.Rows[0]["consumer_auto"].ToString();
        string[] supcust_1 = supcust_no.Split('/');
        string supcust_no1 = dt.Rows[0]["vip"].ToString();
        string[] supcust_2 = supcust_no1.Split('/');
        string card_name = dt.Rows[0]["acc_num"].ToString();
        string[] card_1 = card_name.Split('/');
        txtSendTime.Text = dt.Rows[0]["auto_time"].ToString();

        string supcust_no2 = dt.Rows[0]["savecard_pay"].ToString();
        string[] supcust_3 = supcust_no2.Split('/');
        string card_name1 = dt.Rows[0]["card_save"].ToString();
        string[] card1_1 = card_name1.Split('/');
        string consumer_auto = dt.Rows[0]["card_little"].ToString();
        string[] consumer_1 = consumer_auto.Split('/');

    }
}
