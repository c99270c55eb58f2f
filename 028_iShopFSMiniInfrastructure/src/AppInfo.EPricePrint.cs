namespace iShopFSMini.Infrastructure
{
    /// <summary>
    /// The simple-mode settings the price-tag plug-in (006) reads from the program's .config.
    /// </summary>
    public static partial class AppInfo
    {
        /// <summary>
        /// 简洁模式 (SimpleMode=1): items come from autoPrint.txt and only the print controls show.
        /// </summary>
        public static bool SimpleMode;

        /// <summary>
        /// 通道名称 printed on sorting labels.
        /// </summary>
        public static string BranchName = string.Empty;

        /// <summary>
        /// 生鲜码前缀: the prefix of the weighed-item barcodes of the scales.
        /// </summary>
        public static string PluFreshNo = "22";

        /// <summary>
        /// 重量小数位: decimals of the weight inside a weighed-item barcode.
        /// </summary>
        public static int WetDct = 2;
    }
}
