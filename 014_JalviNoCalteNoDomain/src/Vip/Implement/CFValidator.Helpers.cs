namespace JalviNo.CalteNo.Domain.Vip.Implement
{
    public partial class CFValidator
    {
        /// <summary>
        /// 会员卡检查: 同 CCValidator
        /// </summary>
        private bool checkVipCard(string card_id, string oper_id, string branch_no, ref string err)
        {
            // oper_id and branch_no are accepted but only the card id is passed on.
            return CCValidator.checkVipCard(_rep, card_id, ref err);
        }
    }
}
