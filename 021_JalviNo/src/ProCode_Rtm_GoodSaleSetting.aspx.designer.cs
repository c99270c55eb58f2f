public partial class ProCode_Rtm_GoodSaleSetting
{
    protected global::System.Web.UI.UpdatePanel UpdatePanel1;
    protected global::System.Web.UI.WebControls.TextBox hidGGNO;
    protected global::System.Web.UI.WebControls.TextBox hidBFNO;
    protected global::System.Web.UI.WebControls.TextBox hidBFFileName;
    protected global::System.Web.UI.HtmlControls.HtmlInputButton hidBFAdd;
    protected global::System.Web.UI.WebControls.TextBox hidBFExistNames;
    protected global::System.Web.UI.WebControls.RadioButton rdoGoodSaleSetY;
    protected global::System.Web.UI.WebControls.RadioButton rdoGoodSaleSetN;
    protected global::System.Web.UI.WebControls.TextBox txtDays;
    protected global::System.Web.UI.WebControls.TextBox txtTop;
    protected global::System.Web.UI.WebControls.Button btnAuto;
    protected global::System.Web.UI.WebControls.Button btnAddfBF;
    protected global::System.Web.UI.WebControls.Button btnDelBF;
    protected global::EVMETOR.WebControl.GridViewEx gvBF;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.HiddenField HSelectItems;
    protected global::System.Web.UI.WebControls.Button btnItemSelect;
}
