namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 分页方式: rows numbered over the whole result (Default) or cut layer by layer in the SQL (BylayerSql);
    /// both give the same page.
    /// </summary>
    public enum PagnationMethod
    {
        Default,
        BylayerSql
    }
}
