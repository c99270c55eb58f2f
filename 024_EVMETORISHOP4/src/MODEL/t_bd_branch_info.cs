namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>机构/门店/仓库 (t_bd_branch_info): the entity's columns and the ones the branch page adds.</summary>
    public class t_bd_branch_info : JalviNo.CalteNo.Entity.t_bd_branch_info
    {
        /// <summary>The entity's isBranchPay (门店独立收款), as the pages spell it.</summary>
        public string IsBranchPay
        {
            get { return isBranchPay; }
            set { isBranchPay = value; }
        }

        /// <summary>POS count allowed (收银机数).</summary>
        public int? oper_num { get; set; }

        /// <summary>渠道费率.</summary>
        public decimal? channel_fee { get; set; }

        /// <summary>门店类型 (0 门店, 1 仓库 ...).</summary>
        public string ubranch_type { get; set; }

        public string other1 { get; set; }

        public string other2 { get; set; }

        public string other3 { get; set; }

        public string other4 { get; set; }

        public string other5 { get; set; }
    }
}
