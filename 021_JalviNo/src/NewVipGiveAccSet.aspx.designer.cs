public partial class ProCode_Vip_NewVipGiveAccSet
{
    protected global::System.Web.UI.WebControls.DropDownList ddlviptype;
    protected global::System.Web.UI.WebControls.RadioButton radScoreN;
    protected global::System.Web.UI.WebControls.RadioButton radScoreY;
    protected global::System.Web.UI.WebControls.TextBox txtScoreVal;
}
