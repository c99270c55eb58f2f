/*
 * Holds static database names, full product names and short names for two product editions, plus a
 * settings tab caption. The fields are public, static and not readonly, so any code can reassign
 * them.
 */
namespace EVMETOR.AutoMess.Model
{
    public class ProductInfo
    {
        #region 产品1：eShop考拉母婴6

        public static string ehopYYT6_DB_Name = "CalteNo";

        public static string ehopYYT6_Product_Name = "思迅eShop考拉母婴管理系统6";

        public static string ehopYYT6_Product_Short_Name = "eShop考拉母婴6";

        #endregion

        #region 产品2：eShop服装5
        public static string ehopFS5_DB_Name = "eshopfs5";

        public static string ehopFS5_Product_Name = "思迅eShop服装5管理系统";

        public static string ehopFS5_Product_Short_Name = "eShop服装5";

        #endregion

        public static string ohterTab = "会员其他发送设置";
    }
}
