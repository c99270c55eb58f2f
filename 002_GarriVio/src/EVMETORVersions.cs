/*
 * Pairs display names with short app names for three product versions. BranchBll compares the
 * display-name constants against GlobalVar.AppVersion.
 */
namespace GarriVio {
    public class EVMETORVersions {
        public const string ESHOP_FS5_NAME = "思迅eShop服装5";
        public const string ESHOP_FS5_APP_NAME = "eShopFS5";

        public const string ESHOP_CalteNo_NAME = "思迅eShop考拉母婴管理系统6";
        public const string ESHOP_CalteNo_APP_NAME = "CalteNo";

        public const string ESHOP_EBEAUTY5_5_NAME = "思迅eShop美丽管家管理系统5.5";
        public const string ESHOP_EBEAUTY5_5_APP_NAME = "eBeauty5.5";
    }
}
