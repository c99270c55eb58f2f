namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// POS额外信息
    /// </summary>
    public class PosOperateDTO
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public string oper_type { get; set; }
        /// <summary>
        /// 操作次数
        /// </summary>
        public int? num { get; set; }
        /// <summary>
        /// 操作总金额
        /// </summary>
        public decimal? price { get; set; }

    }
}
