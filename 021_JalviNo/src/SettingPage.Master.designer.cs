public partial class ProCode_SettingPage
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.ScriptManager ScriptManager1;

    protected global::System.Web.UI.UpdatePanel UpdatePanel1;

    protected global::System.Web.UI.WebControls.Button btnCompany;

    protected global::System.Web.UI.WebControls.Button btnSystem;

    protected global::System.Web.UI.WebControls.Button btnSheet;

    protected global::System.Web.UI.WebControls.Button btnItem;

    protected global::System.Web.UI.WebControls.Button btnSpeciality;

    protected global::System.Web.UI.WebControls.Button btnSale;

    protected global::System.Web.UI.WebControls.Button btnStock;

    protected global::System.Web.UI.WebControls.Button btnPurchase;

    protected global::System.Web.UI.WebControls.Button btnWholesale;

    protected global::System.Web.UI.WebControls.Button btnVip;

    protected global::System.Web.UI.WebControls.Button btnNewVipDefault;

    protected global::System.Web.UI.WebControls.Button btnMessage;

    protected global::System.Web.UI.WebControls.Button btnUpItem;

    protected global::System.Web.UI.WebControls.Button btnBalance;

    protected global::System.Web.UI.WebControls.Button btnNewItemDefault;

    protected global::System.Web.UI.WebControls.Button btnMobilePay;

    protected global::System.Web.UI.WebControls.Button btnOtherPay;

    protected global::System.Web.UI.WebControls.Button btnEvmetorPay;

    protected global::System.Web.UI.WebControls.Button btnOneCard;

    protected global::System.Web.UI.WebControls.Button btnSignature;

    protected global::System.Web.UI.WebControls.Button btnPrintSetting;

    protected global::System.Web.UI.WebControls.Button btnAppearanceSetting;

    protected global::System.Web.UI.WebControls.Button btnMediaSetting;

    protected global::System.Web.UI.WebControls.Button btnSaveList;

    protected global::System.Web.UI.WebControls.Button btnSavePay;

    protected global::System.Web.UI.WebControls.Button btnChangeFiles;

    protected global::System.Web.UI.WebControls.Button btnPrivacy;

    protected global::System.Web.UI.WebControls.ContentPlaceHolder CPHSettingDetail;
}
