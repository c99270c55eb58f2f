namespace Model
{
    /// <summary>
    /// 001's product names, plus the codes (EProducts names, as GlobalVar.AppCode holds them) of the other products.
    /// </summary>
    public class ProductInfo : EVMETOR.AutoMess.Model.ProductInfo
    {
        public static string eShopXN6_DB_Name = "eShopXN6";
        public static string ehopEBEAUTY5_DB_Name = "eBeauty5";
        public static string ehopESHOP5_DB_Name = "eShop5";
        public static string ehopEWEIGHT5_DB_Name = "eWeight5";
    }
}
