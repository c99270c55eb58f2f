/*
 * Enumerates product codes; each member's name is the text it gives when converted with ToString.
 */
namespace EVMETOR.AutoMess.Model
{
    /// <summary>
    /// 产品代码（InitSettings 的参数、默认数据库名）
    /// </summary>
    public enum EProductEngName
    {
        ishopfs,
        iShop,
        eshop4,
        eBeauty5,
        ebeauty5_5,
        eshop5,
        eweight5
    }
}
