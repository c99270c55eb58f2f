public partial class ProCode_Vip_VipMarkPlanQuery
{
    protected global::System.Web.UI.HtmlControls.HtmlButton btnInsert;
    protected global::System.Web.UI.WebControls.Button btnQuery;
    protected global::System.Web.UI.WebControls.TextBox ctl00_hidSheet_No;
    protected global::EVMETOR.WebControl.GridViewEx gvSheetQuery;
    protected global::System.Web.UI.WebControls.RadioButtonList rblApproveFlag;
    protected global::Controls_UCOperDate txtOperDate;
    protected global::Controls_UCBaseCode txtOperID;
    protected global::System.Web.UI.WebControls.TextBox txtPlanName;
    protected global::System.Web.UI.WebControls.TextBox txtSheetNo;
}
