using System;

namespace EVMETOR.ISHOP4.MODEL.Vip
{
    /// <summary>
    /// 会员批量修改: which cards (by card, level, branch, mobile, salesman, points and spending, within the login's
    /// scope) and what to change on them (salesman, credit, points and stored-value end dates; each is_* turns a part on).
    /// </summary>
    public class Vipupdate
    {
        public string card_id { get; set; }
        public string card_type { get; set; }
        public string branch_no { get; set; }
        public string mobile { get; set; }
        public string sale_man { get; set; }
        public bool is_cardAllStatus { get; set; }
        public bool is_pointGreater { get; set; }
        public decimal pointGreater { get; set; }
        public bool is_amountGreater { get; set; }
        public decimal amountGreater { get; set; }
        public bool is_amountLess { get; set; }
        public decimal amountLess { get; set; }
        public bool is_saleMan { get; set; }
        public string new_sale_man { get; set; }
        public bool is_guazhang { get; set; }
        public decimal guazhang { get; set; }
        public bool is_DateVip { get; set; }
        public DateTime EndDateVip { get; set; }
        public bool is_DateSav { get; set; }
        public DateTime EndDateSav { get; set; }
        public string modify_oper { get; set; }
        public string loginBranchNo { get; set; }
        public string isVipOnly { get; set; }
        public string VipManageByArea { get; set; }
        public string currentBranchTradeType { get; set; }
    }
}
