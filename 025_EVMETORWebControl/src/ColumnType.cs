namespace EVMETOR.WebControl
{
    /// <summary>
    /// 列设置表号: the table number under which a page stores a grid's column settings (t_sys_columns.table_id);
    /// the sheet and query pages use 1 for their main grid.
    /// </summary>
    public enum ColumnType
    {
        DataList = 1
    }
}
