public partial class ProCode_Prc_RptPromotionPlanQuery
{
    protected global::Controls_UCOperDate txtOperDate;
    protected global::System.Web.UI.WebControls.TextBox txtSheetNo;
    protected global::System.Web.UI.WebControls.TextBox txtItemNo;
    protected global::Controls_UCBaseCode ucClsNo;
    protected global::Controls_UCBaseCode ucBrand;
    protected global::Controls_UCBaseCode ucPlanRule;
    protected global::Controls_UCBaseCode ucPlanRange;
    protected global::System.Web.UI.WebControls.CheckBox chkStop;
    protected global::EVMETOR.WebControl.GridViewEx gvRpt;
}
