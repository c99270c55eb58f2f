using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 门店商户号 t_sys_branch_shopid: the shop id a store has with the card payment provider.
    /// </summary>
    [Serializable]
    public class t_sys_branch_shopid
    {
        public string branch_no { get; set; }

        public string shopid { get; set; }

        public string other { get; set; }

        public DateTime? oper_date { get; set; }
    }
}
