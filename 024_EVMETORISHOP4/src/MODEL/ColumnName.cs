namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// Item grid column names the pages switch on.
    /// </summary>
    public static class ColumnName
    {
        public const string item_no = "item_no";
        public const string item_name = "item_name";
        public const string sale_price = "sale_price";
    }
}
