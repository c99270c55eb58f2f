public partial class ProCode_Vip_VipBatchScoreEncourageVal
{
    protected global::System.Web.UI.WebControls.TextBox txtPNum;
}
