public partial class ProCode_Prc_GiftProject
{
    protected global::Controls_UCOperDate txtOperDate;
    protected global::EVMETOR.WebControl.GridViewEx gvList;
    protected global::System.Web.UI.WebControls.DropDownList ddlTypeName;
    protected global::System.Web.UI.WebControls.DropDownList ddlTypeNameAll;
    protected global::System.Web.UI.WebControls.TextBox hidNewBranchName;
    protected global::System.Web.UI.WebControls.TextBox hidNewOperId;
    protected global::System.Web.UI.WebControls.TextBox hidNewOperDate;
    protected global::System.Web.UI.WebControls.TextBox hidNewBegin;
    protected global::System.Web.UI.WebControls.TextBox hidNewEnd;
    protected global::System.Web.UI.WebControls.TextBox hidGiftNo;
    protected global::System.Web.UI.WebControls.DropDownList rblStatus;
    protected global::Controls_UCBaseCode txtOperID;
    protected global::System.Web.UI.WebControls.TextBox txtGiftNo;
    protected global::System.Web.UI.WebControls.Panel pnlNew;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::System.Web.UI.WebControls.TextBox txtGiftNoInput;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatusInput;
    protected global::System.Web.UI.WebControls.TextBox txtAmtInput;
    protected global::Controls_UCOperDate txtVaildDateInput;
    protected global::System.Web.UI.WebControls.TextBox txtBranchInput;
    protected global::System.Web.UI.WebControls.TextBox txtOperIDInput;
    protected global::System.Web.UI.WebControls.TextBox txtOperDateInput;
    protected global::System.Web.UI.WebControls.TextBox txtBranchList;
    protected global::System.Web.UI.WebControls.TextBox txtBranchNameList;
    protected global::System.Web.UI.WebControls.DropDownList ddlGrantType;
    protected global::System.Web.UI.WebControls.TextBox txtDataList;
    protected global::System.Web.UI.WebControls.TextBox txtDataNameList;
}
