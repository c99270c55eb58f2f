namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>供应商/客户 (t_bd_supcust_info): the entity's columns, the two licence pictures and an optional discount.</summary>
    public class t_bd_supcust_info : JalviNo.CalteNo.Entity.t_bd_supcust_info
    {
        /// <summary>折扣比率: the pages treat it as optional (the entity's is not).</summary>
        public new decimal? discount { get; set; }

        /// <summary>Path of the shop card (营业执照) picture.</summary>
        public string shop_card_picture { get; set; }

        /// <summary>Path of the bank account picture.</summary>
        public string sup_accno_picture { get; set; }
    }
}
