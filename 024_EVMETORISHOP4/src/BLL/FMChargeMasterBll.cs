namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 费用单 (NG) and 加盟店收款 (ZP): the counterparty must be a franchise branch.
    /// </summary>
    public class FMChargeMasterBll
    {
        /// <summary>The branch exists and is a franchise branch (trade type 1 or 8).</summary>
        public bool IsJoinBranch(string branchNo)
        {
            return new FMRecpayFlMasterBll().IsJoinBranch(branchNo);
        }
    }
}
