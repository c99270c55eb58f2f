/*
 * Enumerates the products, each with display text in a Description attribute that
 * EnumHelper.GetEnumDescription returns; the explicit values matter because they are indexes into
 * the product drop-down.
 */
using System.ComponentModel;

namespace EVMETOR.AutoMess.Model
{
    /// <summary>
    /// 产品：值与产品下拉框（cbbAppName）的位置一一对应，名称写入配置文件的 Product 节点
    /// </summary>
    public enum EProducts
    {
        [Description("思迅eShop5商业管理系统")]
        eShop5 = 0,
        [Description("思迅eShop5美丽管家管理系统")]
        eBeauty5 = 1,
        [Description("思迅eShop4商业管理系统")]
        eShop4 = 2,
        [Description("思迅eShop4服装管理系统")]
        eShopFS = 3,
        [Description("思迅eShop小象称重管理系统5")]
        eWeight5 = 4,
        [Description("思迅eShop服装5管理系统")]
        eshopfs5 = 5,
        [Description("思迅eShop考拉母婴管理系统6")]
        CalteNo = 6,
        [Description("思迅eShop美丽管家管理系统5.5")]
        eBeauty5_5 = 7
    }
}
