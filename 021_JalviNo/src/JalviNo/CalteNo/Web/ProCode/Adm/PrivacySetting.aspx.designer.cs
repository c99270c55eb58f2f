namespace JalviNo.CalteNo.Web.ProCode.Adm
{
    public partial class PrivacySetting
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.RadioButton rdoHiddenY;

        protected global::System.Web.UI.WebControls.RadioButton rdoHiddenN;

        protected global::System.Web.UI.WebControls.RadioButton rdoShow;

        protected global::System.Web.UI.WebControls.RadioButton rdotelsixHiddenY;

        protected global::System.Web.UI.WebControls.RadioButton rdotelsixHiddenN;

        protected global::System.Web.UI.WebControls.RadioButton rdoVipNameHiddenY;

        protected global::System.Web.UI.WebControls.RadioButton rdoVipNameHiddenN;

        protected global::System.Web.UI.WebControls.RadioButton rdoVipNoHiddenY;

        protected global::System.Web.UI.WebControls.RadioButton rdoVipNoHiddenN;

        protected global::System.Web.UI.WebControls.RadioButton rdoCustNoHiddenY;

        protected global::System.Web.UI.WebControls.RadioButton rdoCustNoHiddenN;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnExit;
    }
}
