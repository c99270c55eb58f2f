namespace JalviNo.CalteNo.Domain
{
    /// <summary>
    /// 机构类型: the value is the length of the branch number (BranchService.GetOnlyBranch subLength).
    /// </summary>
    public enum BranchType
    {
        /// <summary>
        /// 分店 (4 位机构号)
        /// </summary>
        分店 = 4,
        /// <summary>
        /// 分店 (4 位机构号)
        /// </summary>
        FENDIAN = 4,
        /// <summary>
        /// 加盟基础仓 (6 位仓库号)
        /// </summary>
        加盟基础仓 = 6
    }
}
