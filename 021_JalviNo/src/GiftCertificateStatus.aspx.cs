/*
 * Reads a pipe-separated list of gift certificate codes from the session key "GiftCertModify" and
 * shows the first code's validity dates with the current operator. Through AjaxPro, the browser
 * then sends one status, date range and memo, which is applied to every listed code in a single
 * batch save. The session value is cleared after saving, so a later load finds no codes to show or
 * update.
 */
using AjaxPro;
using EVMETOR.Common;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

public partial class ProCode_Prc_GiftCertificateStatus : BasePage
{
    private RMGiftCertificateBll _giftBll = new RMGiftCertificateBll();
    public static string _certCode = string.Empty;

    public string[] _certCodeList;

    protected void Page_Load(object sender, EventArgs e)
    {
        string GiftCertModify = SIString.TryStr(Session["GiftCertModify"]);
        _certCode = GiftCertModify;

        if (!this.IsPostBack)
        {
            // Registers the page type with AjaxPro so client script can call the [AjaxMethod]
            // members; this is done only on the first load.
            Utility.RegisterTypeForAjax(typeof(ProCode_Prc_GiftCertificateStatus), this.Page);
        }

        // An empty session string splits into one empty element, which GetGiftInfo returns on at
        // once.
        _certCodeList = GiftCertModify.Split('|');

        this.GetGiftInfo(_certCodeList[0]);
    }

    /// <summary>
    /// 获取礼券信息
    /// </summary>
    /// <param name="giftNo">礼券编码</param>
    [AjaxMethod]
    public void GetGiftInfo(string giftNo)
    {
        if (giftNo == string.Empty) { return; }

        DataTable dt = _giftBll.SelectById(giftNo);
        // With no matching record, the range defaults to today through today plus 30 days.
        if (dt.Rows.Count > 0)
        {
            txtValidDateAll.Text = PubClass.FormatDateTime(SIString.TryDateTime(dt.Rows[0]["begin_date"], DateTime.Today));
            txtValidDateAll.Text2 = PubClass.FormatDateTime(SIString.TryDateTime(dt.Rows[0]["end_date"], DateTime.Today));
        }
        else
        {
            txtValidDateAll.Text = PubClass.FormatDateTime(DateTime.Today);
            txtValidDateAll.Text2 = PubClass.FormatDateTime(DateTime.Now.Date.AddDays(30));
        }
        txtOperIdAll.Text = GVar.OperName;
        txtOperDateAll.Text = PubClass.FormatDate(DateTime.Now);
    }

    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string ModifyData(string operId, string oper_date, string strbeginDt, string strendDt, string giftStatus, string memo)
    {
        DateTime beginDt = SIString.TryDateTime(strbeginDt, DateTime.Now);
        // Appending 23:59:59 makes the end date cover its whole last day; an unparsable value
        // falls back to one month from now.
        DateTime endDt = SIString.TryDateTime(strendDt + " 23:59:59", DateTime.Now.AddMonths(1));
        DateTime operDate = SIString.TryDateTime(oper_date, DateTime.Now);
        // The codes are read from the session inside this call, which is why the attribute asks
        // for read-write session access.
        string[] certCodeList = SIString.TryStr(HttpContext.Current.Session["GiftCertModify"]).Split('|');

        var NEntity = new List<t_rm_giftcert_status>();

        for (int i = 0; i < certCodeList.Length; i++)
        {
            // Empty entries from doubled or trailing pipes are skipped, so "A||B|" yields two
            // entities.
            if (!string.IsNullOrEmpty(certCodeList[i]) && certCodeList[i] !="")
            {
                t_rm_giftcert_status ts = new t_rm_giftcert_status();
                ts.giftcert_no = certCodeList[i];
                ts.oper_id = GVar.OperId;
                ts.oper_date = operDate;
                ts.gift_status = giftStatus;
                ts.begin_date = beginDt;
                ts.end_date = endDt;
                ts.memo = memo;
                NEntity.Add(ts);
            }
        }

        _giftBll.BatchModify(NEntity);
        // Clearing the list means a repeated submit sends an empty batch instead of the same codes
        // again.
        HttpContext.Current.Session["GiftCertModify"] = "";
        return "修改成功！";
    }
}
