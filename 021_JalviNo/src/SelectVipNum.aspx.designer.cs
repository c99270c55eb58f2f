public partial class ProCode_Sms_SelectVipNum
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::Controls_UCBaseCode txtItemCls;
    protected global::Controls_UCBaseCode txtTranMark;
    protected global::System.Web.UI.WebControls.TextBox tbxMin;
    protected global::System.Web.UI.WebControls.TextBox tbxMax;
    protected global::System.Web.UI.WebControls.Label lblBranch;
    protected global::Controls_UCBranchNo txtBranch;
    protected global::System.Web.UI.WebControls.DropDownList dpVipType;
    protected global::System.Web.UI.WebControls.DropDownList dpSex;
    protected global::System.Web.UI.WebControls.TextBox txtCard_ID;
    protected global::System.Web.UI.WebControls.TextBox txt_acc_min;
    protected global::System.Web.UI.WebControls.TextBox txt_acc_max;
    protected global::System.Web.UI.WebControls.TextBox txtTel;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::EVMETOR.WebControl.GridViewEx gvNum;
    protected global::System.Web.UI.WebControls.Button btnSelectAllVip;
    protected global::System.Web.UI.WebControls.Button btnYes;
    protected global::System.Web.UI.WebControls.Button btnClose;
    protected global::System.Web.UI.WebControls.TextBox hidColorID;
    protected global::System.Web.UI.WebControls.TextBox hidColorName;
    protected global::System.Web.UI.WebControls.TextBox hidflg;
    protected global::System.Web.UI.WebControls.TextBox hidStoreCheckedCards;
}
