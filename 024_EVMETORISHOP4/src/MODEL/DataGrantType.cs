namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>How an operator's items are granted (t_sys_operator data grant type 0 类别, 1 品牌, else none).</summary>
    public enum DataGrantType
    {
        None,
        ItemClsDataGrant,
        ItemBrandDataGrant,
    }
}
