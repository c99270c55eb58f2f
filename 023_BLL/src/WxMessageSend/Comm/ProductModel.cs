namespace WxMessageSend.Comm
{
    /// <summary>
    /// The product settings the service was started with (Program.Main fills it from its second argument).
    /// ProductId is kept as text here.
    /// </summary>
    public static class ProductModel
    {
        public static string ProductName { get; set; }
        public static string ProductId { get; set; }
        public static string ExampleName { get; set; }
        public static string DBPort { get; set; }
        public static string DBName { get; set; }
        public static string Account { get; set; }
        public static string Password { get; set; }
        public static string Product { get; set; }
    }
}
