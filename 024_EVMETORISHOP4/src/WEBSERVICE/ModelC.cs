using System;

namespace EVMETOR.ISHOP4.WEBSERVICE
{
    /// <summary>
    /// 母婴会员的宝宝资料 as the till carries it (021 PosService Insert/Update/GetMombabySpecInfo*); stored in
    /// t_rm_vip_info_spec_mombaby, one row a baby.
    /// </summary>
    public class t_rm_vip_info_spec_mombaby
    {
        public int RowIndex { get; set; }
        public string RowName { get; set; }
        public int BabyId { get; set; }
        public string CardId { get; set; }
        public string BabyName { get; set; }
        public string BabyZJM { get; set; }
        public string BabySex { get; set; }
        public DateTime? BabyBirthday { get; set; }
        public DateTime? BabyBirthdayLunar { get; set; }
        public DateTime? PreBirthDate { get; set; }
        public string DiaperBrand { get; set; }
        public string MotherName { get; set; }
        public string BirthFlag { get; set; }
        public decimal Baby_weight { get; set; }
    }

    /// <summary>
    /// 会员资金查询的条件 (021 PosService.VipFundsQuery): the cards of a store whose card number, mobile or name is
    /// the key; an empty key lists the store's cards.
    /// </summary>
    public class VipFundsQueryRequest
    {
        public string branch_no { get; set; }
        public string key { get; set; }
    }
}
