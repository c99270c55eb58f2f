/*
 * Lists the supported product editions, each with a Description attribute giving its display name.
 * Values are explicit and out of declaration order (eShop5 is 0, eWeight5 is 1, eBeauty5 is 6), so
 * stored numbers map by value, not position.
 */
using System.ComponentModel;
namespace Model
{
    public enum EProducts
    {
        [Description("思迅eShop5商业管理系统")]
        eShop5=0,
        [Description("思迅eShop5美丽管家管理系统")]
        eBeauty5=6,
        [Description("思迅eShop4商业管理系统")]
        eShop4=8,
        [Description("思迅eShop4服装管理系统")]
        eShopFS = 7,
        [Description("思迅eShop小象称重管理系统5.7")]
        eWeight5 = 1,
        [Description("思迅eShop服装5管理系统")]
        eshopfs5 = 2,
        [Description("思迅eShop考拉母婴管理系统6")]
        CalteNo = 3,
        [Description("思迅eShop美丽管家管理系统5.5")]
        eBeauty5_5 = 4,
        [Description("思迅eShop小牛云商6")]
        eShopXN6 = 5
    }
}
