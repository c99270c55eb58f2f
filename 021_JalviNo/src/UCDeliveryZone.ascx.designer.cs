public partial class Controls_UCDeliveryZone
{
    protected global::System.Web.UI.WebControls.TextBox hidisdbclick;
    protected global::System.Web.UI.WebControls.TextBox hidColorNO;
    protected global::System.Web.UI.WebControls.TextBox hidSizeNO;
    protected global::System.Web.UI.WebControls.TextBox hidColorNO1;
    protected global::System.Web.UI.WebControls.TextBox hidSizeNO1;
    protected global::System.Web.UI.WebControls.TextBox hidSizeGroup;
    protected global::System.Web.UI.WebControls.TextBox hidColorGroup;
    protected global::System.Web.UI.WebControls.Button btnColor;
    protected global::System.Web.UI.WebControls.TextBox hidDelColor;
    protected global::System.Web.UI.WebControls.TextBox hidDelSize;
    protected global::System.Web.UI.WebControls.TextBox hidclsizeType;
    protected global::System.Web.UI.WebControls.TextBox hidColorQueryNO;
    protected global::System.Web.UI.WebControls.TextBox hidSizeQueryNO;
    protected global::System.Web.UI.WebControls.TextBox hidA;
    protected global::System.Web.UI.WebControls.TextBox hidB;
    protected global::System.Web.UI.WebControls.Label lblColor;
    protected global::System.Web.UI.WebControls.Button btnSelect;
    protected global::System.Web.UI.WebControls.Button btnDeleteColor;
    protected global::System.Web.UI.WebControls.HiddenField hidTitle;
    protected global::EVMETOR.WebControl.GridViewEx gvColor;
    protected global::System.Web.UI.WebControls.Label lblPopColor;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::System.Web.UI.HtmlControls.HtmlSelect lstColorGroup;
    protected global::System.Web.UI.WebControls.Button btnColorChk;
    protected global::System.Web.UI.WebControls.Button btnColorChkAll;
    protected global::System.Web.UI.WebControls.Button btnColorClose;
    protected global::System.Web.UI.WebControls.HiddenField hidItemNo;
    protected global::System.Web.UI.WebControls.HiddenField hidIsExit;
    protected global::System.Web.UI.WebControls.Button btnIsExit;
}
