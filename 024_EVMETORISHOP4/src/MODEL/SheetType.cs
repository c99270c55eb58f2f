namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// Setting pages that keep their grid's column settings (t_sys_columns) under a table number of their own.
    /// </summary>
    public enum SheetType
    {
        门店扣率调整单 = 1
    }
}
