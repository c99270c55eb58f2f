/*
 * Gathers the fixed string codes that promotion plan rows carry in range_flag and rule_no, so code
 * compares against a named constant rather than a literal. Each value is the letters after the
 * constant's last underscore, e.g. RULE_TYPE_FA holds "FA". Being const, each value is copied into
 * every calling assembly at build time, so changing one means rebuilding those callers.
 */
namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>Codes stored by the promotion plans (t_rm_plan_master).</summary>
    public static class Constant
    {
        /// <summary>
        /// Nested so callers write Constant.Promotion.RANGE_FLAG_A; the codes are plain strings, so
        /// an equality test is exact and case-sensitive, and "a" does not match RANGE_FLAG_A.
        /// </summary>
        public static class Promotion
        {
            // range_flag: the range a plan covers (A all items, B brands, C classes, I single items, ...)
            public const string RANGE_FLAG_A = "A";
            public const string RANGE_FLAG_B = "B";
            public const string RANGE_FLAG_C = "C";
            public const string RANGE_FLAG_I = "I";
            public const string RANGE_FLAG_O = "O";
            public const string RANGE_FLAG_W = "W";
            // rule_no: the promotion rule of a plan
            public const string RULE_TYPE_DA = "DA";
            public const string RULE_TYPE_DD = "DD";
            public const string RULE_TYPE_DF = "DF";
            public const string RULE_TYPE_DM = "DM";
            public const string RULE_TYPE_DQ = "DQ";
            public const string RULE_TYPE_FA = "FA";
            public const string RULE_TYPE_FB = "FB";
            public const string RULE_TYPE_FC = "FC";
            public const string RULE_TYPE_FD = "FD";
            public const string RULE_TYPE_FF = "FF";
            public const string RULE_TYPE_FG = "FG";
            public const string RULE_TYPE_FH = "FH";
            public const string RULE_TYPE_FI = "FI";
            public const string RULE_TYPE_FK = "FK";
            public const string RULE_TYPE_FM = "FM";
            public const string RULE_TYPE_FN = "FN";
            public const string RULE_TYPE_FO = "FO";
            public const string RULE_TYPE_FP = "FP";
            public const string RULE_TYPE_FR = "FR";
            public const string RULE_TYPE_FS = "FS";
            public const string RULE_TYPE_FT = "FT";
            public const string RULE_TYPE_FU = "FU";
            public const string RULE_TYPE_MA = "MA";
            public const string RULE_TYPE_MD = "MD";
            public const string RULE_TYPE_MP = "MP";
            public const string RULE_TYPE_MQ = "MQ";
            public const string RULE_TYPE_MS = "MS";
            public const string RULE_TYPE_PG = "PG";
            public const string RULE_TYPE_PQ = "PQ";
            public const string RULE_TYPE_PS = "PS";
            public const string RULE_TYPE_PV = "PV";
        }
    }
}
