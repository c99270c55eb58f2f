public partial class ProCode_Prc_RptPromotionItem
{
    protected global::EVMETOR.WebControl.GridViewEx gvRpt1;
    protected global::Controls_UCOperDate txtOperDate;
    protected global::EVMETOR.WebControl.GridViewEx gvRpt2;
    protected global::EVMETOR.WebControl.GridViewEx gvRpt3;
    protected global::EVMETOR.WebControl.GridViewEx gvRpt4;
    protected global::EVMETOR.WebControl.GridViewEx gvRpt5;
    protected global::System.Web.UI.WebControls.RadioButtonList rdbType;
    protected global::System.Web.UI.WebControls.TextBox txtSheetNo;
    protected global::Controls_UCBaseCode txtBranch;
    protected global::System.Web.UI.WebControls.TextBox txtItemNo;
    protected global::Controls_UCBaseCode ucClsNo;
    protected global::Controls_UCBaseCode ucBrand;
    protected global::System.Web.UI.WebControls.ImageButton imgBtnItem;
}
