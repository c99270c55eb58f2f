/*
 * Lets an operator view and edit four stored app settings (app ID, secret, shop number and token)
 * and fetch a new access token over HTTP. On first load, Show fills the textboxes through
 * PubClass.GetSystemValue. Save writes each trimmed value with PubClass.SetSystemValue and records
 * one operation-log entry per value, masking the secret and the token. The token button posts the
 * current textbox values as form fields, parses the JSON reply into TokenData and puts
 * access_token into the token box without storing it, so Save must follow. The default button only
 * reloads the stored values.
 */
using Newtonsoft.Json;
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Application;
using JalviNo.CalteNo.Domain;
using JalviNo.CalteNo.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class ProCode_Weixin_YZSystemSettingNew : BasePage
{
    protected TextBox txtAppID;
    protected TextBox txtAppSecert;
    protected TextBox txtBranchNo;
    protected TextBox txtToken;
    protected Button btnToken;
    protected Button btnSave;
    protected Button btnDefault;
    protected Button Button2;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Filling only on the first request keeps user edits on postback; reloading here would
        // overwrite them before the click handlers read the textboxes.
        if (!IsPostBack)
        {
            SaveCheck();
            ShowFormat();
            Show();
        }
        // Registered on every request, postbacks included, so the layout script runs again after
        // each round trip.
        RegisterJs("SetDivHegith(2, '', 'divQuery');" +
                   "$('#divTree').height(window.screen.availHeight-window.screenTop - 80);", Page);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // Each key is written separately, so if a later write throws, the earlier keys stay
            // saved while the alert reports failure.
            Save();
            Alert("保存成功！", Page);
        }
        catch (Exception ex)
        {
            Alert("保存失败！\n" + ex.Message, Page);
        }
    }

    protected void btnDefault_Click(object sender, EventArgs e)
    {
        SetDefault();
    }

    public void SaveCheck()
    {

    }

    #region 显示数据
    /// <summary>
    /// 显示数据
    /// </summary>
    private void Show()
    {
        try
        {
            txtAppID.Text = PubClass.GetSystemValue("yz_appid", "");
            txtAppSecert.Text = PubClass.GetSystemValue("yz_appsecert", "");
            txtBranchNo.Text = PubClass.GetSystemValue("yz_branchno", "");
            txtToken.Text = PubClass.GetSystemValue("yz_token", "");

        }
        catch
        {
            // A failing read leaves the textboxes before it filled and those after it unchanged.
            ScriptManager.RegisterStartupScript(Page, GetType(), "SHOWd", "<script>alert('数据展示出错!');</script>", false);
        }
    }
    #endregion

    #region 显示格式
    /// <summary>
    /// 显示格式
    /// </summary>
    private void ShowFormat()
    {
    }
    #endregion


    #region 保存数据
    /// <summary>
    /// 保存数据
    /// </summary>
    public void Save()
    {
        string s_titles = "系统设置";
        string s_opermsg = "";
        string s_opertype = "U";
        string s_operrange = "";
        string s_tablename = "t_sys_system";

        // The stored value is trimmed, but the log message and range below use the untrimmed text.
        PubClass.SetSystemValue("yz_appid", txtAppID.Text.Trim());
        s_opermsg = "有赞APP应用ID：" + txtAppID.Text;
        s_operrange = txtAppID.Text;
        PubClass.GetOperLog(s_titles, s_opermsg, s_opertype, s_operrange, s_tablename, "后台数据库日志");

        PubClass.SetSystemValue("yz_appsecert", txtAppSecert.Text.Trim());
        // The secret and token are logged as a fixed mask, so the log never carries their values.
        s_opermsg = "有赞APP应用密钥：******";
        s_operrange = "******";
        PubClass.GetOperLog(s_titles, s_opermsg, s_opertype, s_operrange, s_tablename, "后台数据库日志");

        PubClass.SetSystemValue("yz_branchno", txtBranchNo.Text.Trim());
        s_opermsg = "有赞APP有赞店铺ID：" + txtBranchNo.Text;
        s_operrange = txtBranchNo.Text;
        PubClass.GetOperLog(s_titles, s_opermsg, s_opertype, s_operrange, s_tablename, "后台数据库日志");

        PubClass.SetSystemValue("yz_token", txtToken.Text.Trim());
        s_opermsg = "有赞APPtoken：******";
        s_operrange = "******";
        PubClass.GetOperLog(s_titles, s_opermsg, s_opertype, s_operrange, s_tablename, "后台数据库日志");
    }

    #endregion

    #region 还原默认
    /// <summary>
    /// 还原默认
    /// </summary>
    public void SetDefault()
    {
        try
        {
            // There are no built-in defaults: this re-reads the stored settings, discarding
            // unsaved edits, and Show handles its own errors.
            Show();
            Alert("还原默认成功！", Page);
        }
        catch (Exception ex)
        {
            Alert("还原默认失败！\n" + ex.Message, Page);
        }
    }
    #endregion


    /// <summary>
    /// Property names match the JSON keys exactly, so Json.NET maps them without attributes;
    /// expires_in is kept as a string.
    /// </summary>
    public class TokenData
    {
        public string access_token { get; set; }
        public string expires_in { get; set; }
        public string scope { get; set; }
    }
    protected void btnToken_Click(object sender, EventArgs e)
    {
        try
        {
            string result = "";
            //请求的有赞接口
            String path = "https://open.youzan.com/oauth/token";
            Dictionary<String, String> param = buildCompleteParams();
            string Json = buildParamStr(param);
            System.Net.WebRequest request = WebRequest.Create(path);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // The body is the form-encoded parameter string in UTF-8, matching the content type
            // above.
            byte[] postBytes = Encoding.UTF8.GetBytes(Json);
            Stream requestStream = null;
            // 写入请求内容
            if (!string.IsNullOrWhiteSpace(Json))
            {
                requestStream = request.GetRequestStream();
                requestStream.Write(postBytes, 0, postBytes.Length);
                requestStream.Close();
            }

            // 读取返回内容
            WebResponse response = request.GetResponse();
            Stream responseStream = response.GetResponseStream();
            StreamReader sr = new StreamReader(responseStream, Encoding.UTF8);
            result = sr.ReadToEnd();
            TokenData t = JsonConvert.DeserializeObject<TokenData>(result);

            // A reply without access_token leaves the textbox unchanged and shows no alert.
            if (t != null && t.access_token != null)
            {
                txtToken.Text = t.access_token;
            }
            sr.Close();
            sr.Dispose();
            requestStream.Dispose();
            responseStream.Close();
            responseStream.Dispose();

        }
        catch (Exception)
        {
            // Network errors, error HTTP statuses (GetResponse throws for these) and JSON parse
            // errors all end here.
            Alert("获取Token失败！",Page);
        }
    }
    private Dictionary<String,String> buildCompleteParams()
    {
        // Currently returns the common parameters unchanged.
        Dictionary<String, String> stringParam = getCommonParams();

        return stringParam;
    }

    private Dictionary<String, String> getCommonParams()
    {
        // The field names are those the token endpoint receives; kdt_id takes the shop-number
        // textbox.
        return new Dictionary<string, string>
        {
            {"client_id",txtAppID.Text.Trim()},
            {"client_secret",txtAppSecert.Text.Trim()},
            {"grant_type","silent"},
            {"kdt_id", txtBranchNo.Text.Trim() }
        };
    }

    /// <summary>
    /// Joins pairs as key=value separated by "&amp;", in dictionary order, e.g. {a:1, b:2} gives
    /// "a=1&amp;b=2"; values are inserted as typed.
    /// </summary>
    private string buildParamStr(Dictionary<String, String> param)
    {
        String tmb = string.Empty;
        foreach (String key in param.Keys.ToList())
        {

            // Only the first key gets no leading "&", so the string never starts with a separator.
            if (param.Keys.ToList().IndexOf(key) == 0)
            {
                tmb = tmb + key + "=" + param[key];
            }
            else
            {
                tmb = tmb + "&" + key + "=" + param[key];
            }
        }
        return tmb;
    }
}
