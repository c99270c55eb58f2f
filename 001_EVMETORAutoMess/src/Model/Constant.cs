namespace EVMETOR.AutoMess.Model
{
    /// <summary>
    /// Static, reassignable fields holding one product's full name and database name.
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// 产品整体名称
        /// </summary>
        public static string ehop_EBEAUTY5_5_Name = "思迅eShop美丽管家管理系统5.5";

        /// <summary>
        /// 数据库 名称
        /// </summary>
        public static string ehop_EBEAUTY5_5_DB_Name = "ebeauty5.5";
    }
}
