namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_vipmmzs_detail实体类
    /// </summary>
    public class t_rm_vipmmzs_detail : BaseSheetDetail
    {
        #region Model

        /// <summary>
        /// 卡号
        /// </summary>		
        public string card_id { get; set; }

        /// <summary>
        /// 实售金额
        /// </summary>		
        public decimal? real_qty { get; set; }

        /// <summary>
        /// 备注
        /// </summary>		
        public string memo { get; set; }

        #endregion Model

    }
}
