public partial class ProCode_Fim_FlSheetCreat
{
    protected global::EVMETOR.WebControl.GridViewEx gvStandard;
    protected global::Controls_UCBranchNo txtBranchNo;
}
