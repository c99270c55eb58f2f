namespace EVMETOR.ISHOP4.BLL.Common
{
    /// <summary>
    /// 货位类别: physical places of a store (the places of t_bd_item_place).
    /// </summary>
    public enum PlaceCls
    {
        Physical
    }
}
