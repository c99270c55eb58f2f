namespace iShopFSMini.Main.Comm
{
    /// <summary>
    /// 营销盒子类型定义
    /// </summary>
    public enum EVesionType { eShopFS5 = 6, CalteNo = 7, eBeauty5_5 = 8 }
}
