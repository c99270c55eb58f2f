public partial class ProCode_Vip_VipGoodsInput
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    protected global::System.Web.UI.ScriptManager ScriptManager1;
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.RadioButton rdoItem;
    protected global::System.Web.UI.WebControls.RadioButton rdoCert;
    protected global::Controls_UCBaseCode txtVg;
    protected global::Controls_UCBaseCode txtGiftCert;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtCertAmt;
    protected global::System.Web.UI.WebControls.TextBox txtBranchList;
    protected global::System.Web.UI.HtmlControls.HtmlImage txtBranchImg;
    protected global::System.Web.UI.WebControls.TextBox txtCount;
    protected global::System.Web.UI.WebControls.TextBox txtVipLimitTakeQty;
    protected global::System.Web.UI.WebControls.TextBox txtAcc;
    protected global::System.Web.UI.WebControls.TextBox txtMoney;
    protected global::Controls_UCCalendar txtDate;
    protected global::System.Web.UI.WebControls.Button btnInsert;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.HiddenField hidRefreshid;
    protected global::System.Web.UI.WebControls.HiddenField HisSave;
    protected global::System.Web.UI.WebControls.TextBox hidBtnState;
}
