namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 促销规则编号: the rule codes of t_rm_plan_master.rule_no that the promotion guide imports items for
    /// (the page parses the plan's rule_no by name).
    /// </summary>
    public enum PromRuleNo
    {
        DC, DD, DH, DP, DS, DZ,
        FC, FD, FG, FH, FI, FJ, FK, FL, FM, FN, FO, FP, FQ, FR, FS, FT, FY,
        HA, HB, HC, HH, HM, HN, HO, HP,
        MB, MD, MF, MG, MN, MP, MX, MY, MZ,
        ND, ND2, NP, NY, NZ,
        PH, RH, RQ, SG, TP,
        XA, XB, XC, XD, XE, XF, XG,
        YA, YT
    }
}
