/*
 * Master page for the settings screens. On first load it reads menuId and pageType from the query
 * string and shows only the tab buttons that belong to that menu code. It then registers a client
 * script that marks one tab as the current one. Each tab's click handler redirects to its settings
 * page with a menuId, plus a pageType where several tabs share a menu. This same Page_Load maps
 * those values back to the clicked button, so the highlight follows the navigation. Visibility and
 * highlight come from two separate switches over the same menu code, so a new tab needs an entry
 * in both and a handler whose URL carries the matching codes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EVMETOR.ISHOP4.BLL;

public partial class ProCode_SettingPage : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request. Every tab click posts back and then redirects, so the
        // target page's own first load repeats this work.
        if (!this.Page.IsPostBack)
        {
            // Both codes default to empty when absent. An empty menu code reaches the default
            // branches below.
            string menuCD = "";
            string tabCtlName = "";
            string pageType = "";

            // メニューIDで渡ってきた場合の処理
            if (!string.IsNullOrEmpty(this.Request.QueryString["menuId"]))
            {
                menuCD = this.Request.QueryString["menuId"];
            }
            if (!string.IsNullOrEmpty(this.Request.QueryString["pageType"]))
            {
                pageType = this.Request.QueryString["pageType"];
            }

            // タブを表示
            SetTab(menuCD);

            // Picks the button whose client ID is sent to the page script. For example,
            // menuId=E201 with pageType=SheetSetting gives btnSheet.ClientID. E201 with no
            // pageType falls to the final else and gives btnSystem.ClientID.
            switch (menuCD)
            {
                // システム設定
                case "E201":
                    // The comparisons are exact and case-sensitive. A pageType of "sheetsetting"
                    // matches nothing here and selects the system tab.
                    if (pageType == "CompanyInfo")
                        tabCtlName = btnCompany.ClientID;
                    else if (pageType == "SheetSetting")
                        tabCtlName = btnSheet.ClientID;
                    else if (pageType == "MobilePaySetting")
                        tabCtlName = btnMobilePay.ClientID;
                    else if (pageType == "OtherPaySetting")
                        tabCtlName = btnOtherPay.ClientID;
                    else if (pageType == "EvmetorPaySetting")
                        tabCtlName = btnEvmetorPay.ClientID;
                    else if (pageType == "OneCardSetting")
                        tabCtlName = btnOneCard.ClientID;
                    else if (pageType == "AppearanceSetting")
                        tabCtlName = btnAppearanceSetting.ClientID;
                    else if (pageType == "ChangeFiles")
                        tabCtlName = btnChangeFiles.ClientID;
                    else if (pageType == "Signature")
                        tabCtlName = btnSignature.ClientID;
                    else if (pageType == "PrintSetting")
                        tabCtlName = btnPrintSetting.ClientID;
                    else if (pageType == "MediaSetting")
                        tabCtlName = btnMediaSetting.ClientID;
                    else if (pageType == "PrivacySetting")
                        tabCtlName = btnPrivacy.ClientID;
                    else
                        tabCtlName = btnSystem.ClientID;
                    break;
                // モバイルレジ決済設定
                case "E220":
                    // E220 recognises only the three payment page types. Any other pageType,
                    // including one that is valid under E201, selects btnSystem.
                    if (pageType == "MobilePaySetting")
                        tabCtlName = btnMobilePay.ClientID;
                    else if (pageType == "OtherPaySetting")
                        tabCtlName = btnOtherPay.ClientID;
                    else if (pageType == "EvmetorPaySetting")
                        tabCtlName = btnEvmetorPay.ClientID;
                    else
                        tabCtlName = btnSystem.ClientID;
                    break;
                // 商品設定
                case "1110":
                    // Reads the query string directly instead of the pageType variable. This gives
                    // the same outcome, because a missing value fails the comparison either way.
                    if (this.Request.QueryString["pageType"] != null
                        && this.Request.QueryString["pageType"].ToString() == "NewItemDefault")
                        tabCtlName = btnNewItemDefault.ClientID;
                    else
                        tabCtlName = btnItem.ClientID;
                    break;
                // 商品設定(CF2ボタンが押された場合)
                case "1306":
                    // This code always highlights the new-item-default tab, with no pageType
                    // check.
                    tabCtlName = btnNewItemDefault.ClientID;
                    break;
                // 一括登録
                case "1309":
                    tabCtlName = btnUpItem.ClientID;
                    break;
                // 特売設定
                case "2101":
                    tabCtlName = btnSpeciality.ClientID;
                    break;
                // 売上設定
                case "6104":
                    tabCtlName = btnSale.ClientID;
                    break;
                // 仕入設定
                case "3104":
                    tabCtlName = btnPurchase.ClientID;
                    break;
                // 卸設定
                case "7104":
                    tabCtlName = btnWholesale.ClientID;
                    break;
                // 会員設定
                case "6103":
                    if (this.Request.QueryString["pageType"] != null
                        && this.Request.QueryString["pageType"].ToString() == "NewVipDefault")
                        tabCtlName = btnNewVipDefault.ClientID; 
                    else
                        tabCtlName = btnVip.ClientID;
                    break;
                // 預り設定
                case "6106":
                    if (this.Request.QueryString["pageType"] != null
                        && this.Request.QueryString["pageType"].ToString() == "SavePaySetting")
                        tabCtlName = btnSavePay.ClientID;
                    else
                        tabCtlName = btnSaveList.ClientID;
                    break;
                // 在庫設定
                case "9101":
                    tabCtlName = btnStock.ClientID;
                    break;
                // Messageメンテ
                case "8603":
                    tabCtlName = btnMessage.ClientID;
                    break;
                // 資金繰設定
                case "B101":
                    tabCtlName = btnBalance.ClientID;
                    break;
                // Any unlisted menu code, including an empty one, selects the system tab's client
                // ID.
                default:
                    tabCtlName = btnSystem.ClientID;
                    break;
            }

            // Every branch above assigns tabCtlName, so the script always receives a button ID.
            // ClientID is used because a control inside a master page renders with a prefixed id,
            // not its server name.
            BasePage.RegisterJs2("tabchang", "TabChange('" + tabCtlName + "');", this.Page);
        }
    }

    /// <summary>
    /// 画面表示権限チェック
    /// </summary>
    private void SetTab(string menuID)
    {
        #region 画面表示権限チェック

        // システム設定
        btnCompany.Visible = false;
        btnSystem.Visible = false;
        btnSheet.Visible = false;
        // 商品設定
        btnItem.Visible = false;
        // 特売
        btnSpeciality.Visible = false;
        // 売上
        btnSale.Visible = false;
        // 仕入
        btnPurchase.Visible = false;
        // 卸
        btnWholesale.Visible = false;
        // 会員連携,会員設定
        btnVip.Visible = false;
        btnNewVipDefault.Visible = false;
        // 預り
        btnSaveList.Visible = false;
        btnSavePay.Visible = false;
        // メッセージメンテ
        btnMessage.Visible = false;
        // 在庫ボタン
        btnStock.Visible = false;
        // 一括登録ボタン
        btnUpItem.Visible = false;
        // 資金繰ボタン
        btnBalance.Visible = false;
        // 商品設定（新規登録の標準設定）ボタン追加
        btnNewItemDefault.Visible = false;
        // モバイルレジ決済設定ボタン追加
        btnOtherPay.Visible = false;
        btnEvmetorPay.Visible = false;

        // ワンカード設定ボタン追加
        btnOneCard.Visible = false;
        // シューズレジ決済設定ボタン追加
        btnMobilePay.Visible = false;
        //オプション：署名入り領収書
        btnSignature.Visible = false;

        //外観設定
        btnAppearanceSetting.Visible = false;
        //レジプリンター設定
        btnPrintSetting.Visible = false;
        //媒体設定
        btnMediaSetting.Visible = false;

        //納品ファイル置き換え
        btnChangeFiles.Visible = false;
        //プライバシー設定
        btnPrivacy.Visible = false;

        // The switch only turns buttons on. Because every button was hidden above, a code with no
        // case, such as an empty one, leaves all tabs hidden except possibly the one-card tab,
        // which is set after the switch.
        switch (menuID)
        {
            case "E201":
                btnCompany.Visible = true;
                btnSystem.Visible = true;
                btnSheet.Visible = true;
                var publishUseSignature = "1";
                if ("1".Equals(publishUseSignature))
                {
                    btnSignature.Visible = true;
                }
                //外観
                btnAppearanceSetting.Visible = true;
                //プリンター
                btnPrintSetting.Visible = true;
                btnMediaSetting.Visible = true;
                btnChangeFiles.Visible = true;
                btnPrivacy.Visible = true;
                break;
            // Only this case changes Enabled as well as Visible.
            case "E220":
                // With apply=1, only the EvmetorPay tab is shown, and it is disabled. It stays
                // visible but cannot be clicked. Any other value, including a missing one, shows
                // all three payment tabs.
                var apply = this.Request.QueryString["apply"];
                if (!string.IsNullOrEmpty(apply) && apply == "1")
                {
                    btnEvmetorPay.Visible = true;
                    // A disabled button renders but raises no postback, so btnEvmetorPay_Click cannot
                    // run from this state.
                    btnEvmetorPay.Enabled = false;
                }
                else
                {
                    btnOtherPay.Visible = true;
                    btnEvmetorPay.Visible = true;
                    btnMobilePay.Visible = true;
                }
                break;
            // 1302 shares the two item tabs with 1110.
            case "1302":
            case "1110":
                btnItem.Visible = true;
                btnNewItemDefault.Visible = true;
                break;
            // Shows the same pair as 1110. Page_Load differs for this code, highlighting the
            // new-item-default tab instead.
            case "1306":
                btnItem.Visible = true;
                btnNewItemDefault.Visible = true;
                break;
            // 1310 shares the bulk-registration tab with 1309.
            case "1309":
            case "1310":
                btnUpItem.Visible = true;
                break;
            case "2101":
                btnSpeciality.Visible = true;
                break;
            case "6104":
                btnSale.Visible = true;
                break;
            case "3104":
                btnPurchase.Visible = true;
                break;
            case "7104":
                btnWholesale.Visible = true;
                break;
            // Member settings show both the member tab and its new-member-default tab. Page_Load
            // chooses between them by pageType.
            case "6103":
                btnVip.Visible = true;
                btnNewVipDefault.Visible = true;
                break;
            // Deposit settings show the list and payment tabs together. The SavePaySetting
            // pageType decides which one is highlighted.
            case "6106":
                btnSaveList.Visible = true;
                btnSavePay.Visible = true;
                break;
            case "8603":
                btnMessage.Visible = true;
                break;
            case "9101":
                btnStock.Visible = true;
                break;
            case "B101":
                btnBalance.Visible = true;
                break;
            default:
                break;
        }
        //モジュール
        if ("1".Equals(CommonBLL.GetSystemValue("one_card_solution", "0")))
        {
            // Runs after the menu switch and for every menu code, so the one-card tab depends only
            // on the one_card_solution system value equalling "1". With any other value it stays
            // hidden, even under E201.
            btnOneCard.Visible = true;
        }
        else
        {
            btnOneCard.Visible = false;
        }

        #endregion
    }

    protected void btnSystem_Click(object sender, EventArgs e)
    {
        // Response.Redirect ends the current response. The menuId and pageType in each URL are
        // what Page_Load reads on the target page. Here E201 with no pageType highlights
        // btnSystem.
        Response.Redirect("../Adm/SystemSetting.aspx?menuId=E201&FromFlg=S");
    }

    protected void btnCompany_Click(object sender, EventArgs e)
    {
        // E201 with pageType=CompanyInfo makes Page_Load highlight btnCompany on the company page.
        Response.Redirect("../Adm/CompanyInfo.aspx?menuId=E201&pageType=CompanyInfo&FromFlg=S");
    }

    protected void btnSheet_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Adm/SheetSetting.aspx?menuId=E201&pageType=SheetSetting&FromFlg=S");
    }

    protected void btnMobilePay_Click(object sender, EventArgs e)
    {
        // E220 makes SetTab show the payment tab group, and the pageType selects this button for
        // the highlight.
        Response.Redirect("../Adm/MobilePaySetting.aspx?menuId=E220&pageType=MobilePaySetting&FromFlg=S");
    }

    protected void btnOtherPay_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Adm/OtherPaySetting.aspx?menuId=E220&pageType=OtherPaySetting&FromFlg=S");
    }

    protected void btnEvmetorPay_Click(object sender, EventArgs e)
    {
        // Not reachable when the page was opened with apply=1, since SetTab disables this button
        // in that state.
        Response.Redirect("../Adm/EvmetorPaySetting.aspx?menuId=E220&pageType=EvmetorPaySetting&FromFlg=S");
    }

    protected void btnItem_Click(object sender, EventArgs e)
    {
        // No pageType is passed, so Page_Load's 1110 branch highlights btnItem, not the
        // new-item-default tab.
        Response.Redirect("../Bas/ItemSetting.aspx?menuId=1110&FromFlg=S");
    }

    protected void btnSpeciality_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Spe/SpecialitySetting.aspx?menuId=2101&FromFlg=S");
    }

    protected void btnSale_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Rtm/SaleSetting.aspx?menuId=6104&FromFlg=S");
    }

    protected void btnStock_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Stm/StockSetting.aspx?menuId=9101&FromFlg=S");
    }

    protected void btnPurchase_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Pur/PurchaseSetting.aspx?menuId=3104&FromFlg=S");
    }

    protected void btnWholesale_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Wsm/WholesaleSetting.aspx?menuId=7104&FromFlg=S");
    }

    protected void btnVip_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Vip/VipSetting.aspx?menuId=6103&FromFlg=S");
    }

    protected void btnNewVipDefault_Click(object sender, EventArgs e)
    {
        // The NewVipDefault pageType is what switches the 6103 highlight from btnVip to this
        // button.
        Response.Redirect("../Vip/NewVipDefault.aspx?menuId=6103&pageType=NewVipDefault&FromFlg=S");
    }

    protected void btnSaveList_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Vip/SaveCardSetting.aspx?menuId=6106&FromFlg=S");
    }

    protected void btnSavePay_Click(object sender, EventArgs e)
    {
        // Without this pageType, the 6106 branch would highlight btnSaveList instead.
        Response.Redirect("../Vip/SavePaySetting.aspx?menuId=6106&pageType=SavePaySetting&FromFlg=S");
    }

    protected void btnMessage_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Sms/MessageSetting.aspx?menuId=8603&FromFlg=S");
    }

    protected void btnUpItem_Click(object sender, EventArgs e)
    {
        // Uses 1309, not 1310, so Page_Load's 1309 case highlights the bulk-registration tab.
        Response.Redirect("../Bas/ItemAllUpdate.aspx?menuId=1309&FromFlg=S");
    }

    protected void btnBalance_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Fim/FimSetting.aspx?menuId=B101&FromFlg=S");
    }

    protected void btnNewItemDefault_Click(object sender, EventArgs e)
    {
        // Uses 1110 with a pageType, not 1306. Page_Load resolves both to btnNewItemDefault.
        Response.Redirect("../Bas/NewItemDefault.aspx?menuId=1110&pageType=NewItemDefault&FromFlg=S");
    }

    protected void btnOneCard_Click(object sender, EventArgs e)
    {
        // Returns under E201, whose Page_Load branch maps OneCardSetting to this button. Its
        // visibility still comes only from the system value checked in SetTab.
        Response.Redirect("../Adm/OneCardSetting.aspx?menuId=E201&pageType=OneCardSetting&FromFlg=S");
    }
    protected void btnSignature_Click(object sender, EventArgs e)
    {
        // E201 with pageType=Signature highlights this tab, which SetTab shows for E201.
        Response.Redirect("../Adm/Signature.aspx?menuId=E201&pageType=Signature&FromFlg=S");
    }
    protected void btnAppearanceSetting_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Adm/AppearanceSetting.aspx?menuId=E201&pageType=AppearanceSetting&FromFlg=S");
    }

    protected void btnPrintSetting_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Adm/PrintSetting.aspx?menuId=E201&pageType=PrintSetting&FromFlg=S");
    }
    protected void btnMediaSetting_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Adm/MediaSetting.aspx?menuId=E201&pageType=MediaSetting&FromFlg=S");
    }
    protected void btnChangeFiles_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Adm/ChangeFiles.aspx?menuId=E201&pageType=ChangeFiles&FromFlg=S");
    }
    protected void btnPrivacy_Click(object sender, EventArgs e)
    {
        // The last of the E201 page types. An unrecognised one would fall back to the system tab.
        Response.Redirect("../Adm/PrivacySetting.aspx?menuId=E201&pageType=PrivacySetting&FromFlg=S");
    }
}
