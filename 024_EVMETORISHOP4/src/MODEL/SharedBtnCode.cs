namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// Table numbers of shared grids in the column settings (t_sys_columns).
    /// </summary>
    public enum SharedBtnCode
    {
        FN_COL_RIGHT = 1
    }
}
