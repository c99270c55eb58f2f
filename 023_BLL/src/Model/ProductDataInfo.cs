namespace Model
{
    /// <summary>
    /// The product the service works for and how to reach its database (Program.Main reads it from the Base64 JSON
    /// of its second argument). Product is the EProducts name; SendType "0" SMS only, "1" WeChat only, "2" both.
    /// </summary>
    public class ProductDataInfo
    {
        public string ProductName { get; set; }
        public int ProductId { get; set; }
        public string ExampleName { get; set; }
        public string DBPort { get; set; }
        public string DBName { get; set; }
        public string Account { get; set; }
        public string Password { get; set; }
        public string Product { get; set; }
        public string SendType { get; set; }
        public bool OnlySendWx { get; set; }
        public string SiteUrl { get; set; }
    }
}
