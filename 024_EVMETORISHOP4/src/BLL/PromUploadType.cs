namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 促销导入类型: which grid of the promotion guide an uploaded file fills, and how.
    /// </summary>
    public enum PromUploadType
    {
        /// <summary>促销商品</summary>
        ItemNo,
        /// <summary>赠品</summary>
        SendItemNo,
        /// <summary>排除商品</summary>
        ExecItemNo,
        协议价格,
        明细不清空,
        赠品和全场清空
    }
}
