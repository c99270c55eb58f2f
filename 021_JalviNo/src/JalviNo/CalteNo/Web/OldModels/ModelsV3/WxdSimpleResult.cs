namespace JalviNo.CalteNo.Web.OldModels.ModelsV3
{
    using System.Web;

    /// <summary>
    /// Plain result shape with no logic; both properties are public and settable and start as null.
    /// The lowercase names code and message are the serialized keys, so renaming them changes what
    /// clients read.
    /// </summary>
    public class WxdSimpleResult
    {
        /// <summary>
        /// 被操作的门店Code
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 错误消息
        /// </summary>
        public string message { get; set; }
    }

    /// <summary>
    /// 同步门店简略版
    /// </summary>
    public class SynchroBranchSimple
    {
        /// <summary>
        /// 公司id
        /// </summary>
        public string ShopId { get; set; }

        /// <summary>
        /// 门店Code
        /// </summary>
        public string BranchNo { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string BranchName { get; set; }

        /// <summary>
        /// Whether the store is listed on the online shop. A bool, so it defaults to false when not
        /// set.
        /// </summary>
        public bool IsOnStore { get; set; }

        /// <summary>
        /// 门店地址
        /// </summary>
        public string BranchAddress { get; set; }

        /// <summary>
        /// 门店描述
        /// </summary>
        public string DescInfo { get; set; }

        /// <summary>
        /// 门店电话
        /// </summary>
        public string Tel { get; set; }

        /// <summary>
        /// 门店区
        /// </summary>
        public string Area { get; set; }

        /// <summary>
        /// 门店市
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// 门店省
        /// </summary>
        public string Provice { get; set; }
    }
}
