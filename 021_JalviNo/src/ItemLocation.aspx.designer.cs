public partial class ProCode_Bas_Itemlocation
{
    protected global::System.Web.UI.WebControls.Label lblTitle;

    protected global::System.Web.UI.WebControls.RadioButtonList rblLocation;

    protected global::System.Web.UI.WebControls.HiddenField txtBegin_DATE;

    protected global::System.Web.UI.WebControls.TextBox txtDay;

    protected global::System.Web.UI.WebControls.HiddenField txtEnd_DATE;

    protected global::System.Web.UI.WebControls.TextBox txttotal;
}
