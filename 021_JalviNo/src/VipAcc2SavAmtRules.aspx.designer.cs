public partial class ProCode_Vip_VipAcc2SavAmtRules
{
    protected global::EVMETOR.WebControl.GridViewEx gv1;
}
