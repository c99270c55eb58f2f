/*
 * Lists the merchant ids returned by the POS service as radio items, labels each with its
 * activation state parsed from the eshop_vip_status system value, and activates the selected id by
 * posting an encrypted registration to a remote service. The status value has three forms: empty
 * or "0" (main id inactive), "1" (main id active), or a list of id:flag pairs separated by
 * semicolons. On a successful reply, SaveShowApp merges the selected id into that value and writes
 * it back, storing plain "1" when only the main id is active. System values are read through
 * GetValueByPramId and written through SetValueByPramId.
 */
using EVMETOR.ISHOP4.BLL;
using EVMETOR.ISHOP4.DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

public class ProCode_Weixin_eShopVipSet : BasePage
{
    protected TextBox hidisGuide;
    protected UpdatePanel UpdatePanel1;
    protected RadioButtonList rblShop;
    protected Button btnApp;
    protected Label lblAppMessage;
    protected TextBox hidId;

    PhonePituresBll bll = new PhonePituresBll();
    BDBranchInfoBll bllBranch = new BDBranchInfoBll();
    BDTravelDefaultSetBll bllTDSet = new BDTravelDefaultSetBll();

    PosService posService = new PosService();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            InitSrvInfo();
        }
    }

    /// <summary>
    /// 初始化微信服务器信息
    /// </summary>    
    public void InitSrvInfo()
    {
        string eshop_vip_status = GetValueByPramId("eshop_vip_status");
        string shopId = GetValueByPramId("wx_shopid");

        Dictionary<string, string> dictShopIds = new Dictionary<string, string>();
        // Statuses are parsed only when wx_shopid is set; otherwise no item gets an activation
        // label.
        if (!string.IsNullOrEmpty(shopId))
        {
            // With wx_shopid "500" and a value of "1", the map is {500: "1"}; for a list such as
            // "501:1;502:0", the main id gets a label only if the list names it.
            if (string.IsNullOrEmpty(eshop_vip_status) || eshop_vip_status.Equals("0"))
            {
                dictShopIds.Add(shopId, "0");
            }
            else if (!string.IsNullOrEmpty(eshop_vip_status) && eshop_vip_status.Equals("1"))
            {
                dictShopIds.Add(shopId, "1");
            }
            else if (!string.IsNullOrEmpty(eshop_vip_status))
            {
                //eshop_vip_status value sample：50011111:1;50022222:1;500233333:0
                //eshop_vip_status key is shopid   value act is 1  no act is 0
                var arrSp = eshop_vip_status.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrSp != null && arrSp.Length > 0)
                {
                    for (int i = 0; i < arrSp.Length; i++)
                    {
                        // Each part must hold a key and a value: a part without a colon makes
                        // arrSp2[1] throw IndexOutOfRangeException, and a repeated key makes Add
                        // throw ArgumentException.
                        var arrSp2 = arrSp[i].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                        dictShopIds.Add(arrSp2[0], arrSp2[1]);
                    }
                }
            }
        }

        DataTable dt = posService.GetAllShopId();
        if (dt != null && dt.Rows.Count > 0)
        {
            List<ListItem> LsItems = new List<ListItem>();
            foreach (DataRow dr in dt.Rows)
            {
                var shopid = dr["sys_var_value"].ToString();
                var main = dr["main"].ToString();
                ListItem item = new ListItem();
                // Value is never set, so ListItem.Value returns the display text; SaveShowApp and
                // rbl_OnSelectedIndexChanged rely on this when they split or search SelectedValue.
                item.Text = string.Format("{0} {1}", shopid, main.Equals("1") ? "【主商户】" : "");

                if (dictShopIds != null && dictShopIds.Count > 0)
                {
                    // On a dictionary, FirstOrDefault returns a default pair with a null key when
                    // nothing matches, hence the IsNullOrEmpty checks.
                    var dictKv = dictShopIds.FirstOrDefault(c => c.Key == shopid);
                    if (!string.IsNullOrEmpty(dictKv.Key) && !string.IsNullOrEmpty(dictKv.Value))
                    {
                        // For example, "500 【主商户】 已激活" for an active main id; a non-main id gets
                        // two spaces before its label, which the RemoveEmptyEntries split in
                        // SaveShowApp ignores.
                        item.Text = string.Format("{0} {1}", item.Text, dictKv.Value.Equals("1") ? "已激活" : "未激活");
                    }
                }
                LsItems.Add(item);
            }
            // Items are added only on first load, so postbacks do not duplicate them.
            rblShop.Items.AddRange(LsItems.ToArray());
        }
    }

    #region 加密

    /// 加密数据
    private string Encrypt(string Text)
    {
        // Calls the two-argument overload with a fixed key.
        return Encrypt(Text, "ENCRYPTION_KEY_PLACEHOLDER");
    }
    /// 加密数据
    private string Encrypt(string Text, string sKey)
    {
        // DES with both key and IV set to the ASCII bytes of the first 8 characters of the MD5 hex
        // digest of sKey. Input bytes use the server's default code page. With the default PKCS7
        // padding, 5 bytes fill one 8-byte block, written as 16 uppercase hex characters, and
        // exactly 8 bytes become 16 bytes, or 32 characters.
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        byte[] inputByteArray = Encoding.Default.GetBytes(Text);
        des.Key = ASCIIEncoding.ASCII.GetBytes(System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
        des.IV = ASCIIEncoding.ASCII.GetBytes(System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(sKey, "md5").Substring(0, 8));
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        cs.FlushFinalBlock();
        StringBuilder ret = new StringBuilder();
        foreach (byte b in ms.ToArray())
        {
            ret.AppendFormat("{0:X2}", b);
        }
        return ret.ToString();
    }
    #endregion

    /// <summary>
    /// 保存微信服务器信息
    /// </summary>
    private void SaveShowApp()
    {
        lblAppMessage.Visible = false;
        // Everything before the first "procode" in the lowercased request URL becomes the redirect
        // base, e.g. ".../app/procode/weixin/page.aspx" gives ".../app/"; a URL that lacks it, or
        // starts with it, is refused.
        var appBaseUrl = EVMETOR.Common.SIString.TryStr(Request.Url).Trim().ToLower();
        int intIndex = appBaseUrl.IndexOf("procode");
        if (intIndex > 0)
        {
            appBaseUrl = appBaseUrl.Substring(0, intIndex).Trim().ToLower();
        }
        else
        {
            lblAppMessage.Text = "非法进入系统，暂时不能激活";
            lblAppMessage.Visible = true;
            return;
        }

        HttpClient httpclient = new HttpClient();
        httpclient.Timeout = TimeSpan.FromMinutes(2);

        // Parsed only to send the database name (InitialCatalog).
        SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder(DBHelper.ConnectString);
        
        string shopId = string.Empty;
        //获取商户号
        if (rblShop.SelectedIndex < 0)
        {
            lblAppMessage.Text = "请先选择一个商户号再进行操作";
            lblAppMessage.Visible = true;
            return;
        }

        // The first space-separated token of the selected item's text is the shop id.
        var split = rblShop.SelectedValue.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (split != null && split.Length > 0)
        {
            shopId = split[0];
        }

        if (string.IsNullOrEmpty(shopId))
        {
            lblAppMessage.Text = string.Format("激活失败，原因：您还未开通微商店3.0");
            lblAppMessage.Visible = true;
            return;
        }

        // Only ids starting with "5" are accepted.
        if (!shopId.StartsWith("5"))
        {
            lblAppMessage.Text = string.Format("激活失败，原因：您不是微商店3.0商户");
            lblAppMessage.Visible = true;
            return;
        }

        //获取授权版本
        string tradeVersion = GetValueByPramId("TradeVersions");

        try
        {
            JalviNo.CalteNo.Application.WeiXin.WeiXinConfigurationDTO weiXin = new JalviNo.CalteNo.Application.WeiXin.WeiXinConfigurationDTO();

            weiXin.ShopCode = "";
            weiXin.wx_shopid = Encrypt(shopId);
            weiXin.LockNo = JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.LockKey;//授权码
            weiXin.DataName = conn.InitialCatalog;
            weiXin.ProductType = tradeVersion;
            weiXin.RedirectUri = System.Web.HttpUtility.UrlDecode(appBaseUrl);
            // Falls back to a demo account name when the first lock user entry is empty.
            weiXin.ShopName = JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.ArrLockUser[0].ToString() == "" ? "演示账户" : JalviNo.CalteNo.PublicComponent.GlobalContext.Gvar.ArrLockUser[0].ToString();
            weiXin.version = "4.0";

            // The DTO's ToString output is sent as the JSON body.
            HttpContent content = new StringContent(weiXin.ToString(), Encoding.UTF8, "application/json");
            var url = "https://wx.shopservice.example/newvip/api/Common/ShopReg/";
            // .Result blocks until the reply arrives or the two-minute timeout expires; failures
            // surface as exceptions, caught below and shown in the label.
            var response = httpclient.PostAsync(url, content).Result;

            if (response.StatusCode == HttpStatusCode.OK)
            {
                string resultText = response.Content.ReadAsStringAsync().Result;
                var apiresult = Newtonsoft.Json.JsonConvert.DeserializeObject<JalviNo.CalteNo.Application.WeiXin.ApiResult>(resultText);

                if (apiresult.success)
                {
                    //激活成功
                    string oldStatus = GetValueByPramId("eshop_vip_status");
                    string mainShopId = GetValueByPramId("wx_shopid");
                    Dictionary<string, string> dictStatus = new Dictionary<string, string>();
                    // Rebuilds the status map from the stored value: "1" keeps the main id active,
                    // a list is copied through the indexer so repeated keys overwrite instead of
                    // throwing, and "0" or empty starts an empty map. The selected id is then set
                    // active.
                    if (oldStatus.Equals("1") && !string.IsNullOrEmpty(mainShopId))
                    {
                        dictStatus[mainShopId] = "1";
                    }
                    else if (!string.IsNullOrEmpty(oldStatus) && !oldStatus.Equals("0") && !oldStatus.Equals("1"))
                    {
                        foreach (var part in oldStatus.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            var kv = part.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                            dictStatus[kv[0]] = kv[1];
                        }
                    }
                    dictStatus[shopId] = "1";
                    string newStatus = string.Join(";", dictStatus.Select(c => c.Key + ":" + c.Value));
                    // Example: stored "1", main "500", selected "501" gives 500:1 and 501:1 joined
                    // with ";". Stored "0" with "500" selected gives "500:1", which equals the
                    // main id's entry and is saved as plain "1".
                    SetValueByPramId("eshop_vip_status", newStatus == mainShopId + ":1" ? "1" : newStatus);
                    lblAppMessage.Text = "激活成功";
                    lblAppMessage.Visible = true;
                }
                else
                {
                    lblAppMessage.Text = string.Format("激活失败，原因：{0}", apiresult.message);
                    lblAppMessage.Visible = true;
                }
            }
        }
        catch (Exception ex)
        {
            lblAppMessage.Text = string.Format("4：{0}", ex.Message);
            lblAppMessage.Visible = true;
        }
    }

    protected void btnApp_Click(object sender, EventArgs e)
    {
        SaveShowApp();
    }

    protected void rbl_OnSelectedIndexChanged(object sender, EventArgs e)
    {
        // The value equals the display text, so if it contains "已激活" the id is already active and
        // the button offers reactivation.
        if (rblShop.SelectedIndex > -1)
        {
            var selectedText = rblShop.SelectedValue;
            if (!string.IsNullOrEmpty(selectedText) && selectedText.Contains("已激活"))
            {
                btnApp.Text = "重新激活线上功能";
            }
            else
            {
                btnApp.Text = "激活线上功能";
            }
        }
    }

    /// <summary>
    /// 得到pamId的值
    /// </summary>
    /// <param name="pramId"></param>
    /// <returns></returns>
    private string GetValueByPramId(string pramId)
    {
        // Trimmed so comparisons with "0" and "1" ignore surrounding whitespace.
        return CommonBLL.GetSystemValue(pramId).Trim();
    }
    /// <summary>
    /// 设置微门店系统参数
    /// </summary>
    /// <returns></returns>
    private bool SetValueByPramId(string key, string value)
    {
        //写成通用方法
        return CommonBLL.SetSystemValue(key, value);
    }
}
