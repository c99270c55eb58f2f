public partial class ProCode_Fim_FimSetting
{
    protected global::System.Web.UI.WebControls.RadioButton rdoAutoBalacneY;
    protected global::System.Web.UI.WebControls.RadioButton rdoAutoBalacneN;
    protected global::System.Web.UI.WebControls.RadioButton rdoPayAtonceY;
    protected global::System.Web.UI.WebControls.RadioButton rdoPayAtonceN;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divSub1;
    protected global::System.Web.UI.WebControls.TextBox txtBalDayNum;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnDefault;
    protected global::System.Web.UI.WebControls.Button Button2;
}
