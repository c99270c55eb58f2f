/*
 * Constant names for three products, each group holding a display name (PRO_NAME), a database name
 * (DB_NAME) and a version name (VER_NAME) under a shared prefix; the class has no other members.
 */
namespace iShopFSMini.Main.Comm
{
    public class VersionInfo
    {
        public const string ESHOP_YYT6_PRO_NAME = "思迅eShop考拉母婴管理系统6";
        public const string ESHOP_YYT6_DB_NAME = "CalteNo";
        public const string ESHOP_YYT6_VER_NAME = "CalteNoMini";

        public const string ESHOP_FS5_PRO_NAME = "思迅eShop服装管理系统5";
        public const string ESHOP_FS5_DB_NAME = "eShopfs5";
        public const string ESHOP_FS5_VER_NAME = "eShopFS5Mini";

        public const string ESHOP_EBEAUTY5_5_PRO_NAME = "思迅eShop美丽管家管理系统5.5";
        public const string ESHOP_EBEAUTY5_5_DB_NAME = "eBeauty5.5";
        public const string ESHOP_EBEAUTY5_5_VER_NAME = "eBeauty5.5Mini";
        
    }
}
