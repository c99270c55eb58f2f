namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>An operator's item data grant: by class or by brand, and the granted numbers of each.</summary>
    public class DataGrantEntity
    {
        public DataGrantType ItemDataGrantType { get; set; }

        public string ItemClsDataGrant { get; set; }

        public string ItemBrandDataGrant { get; set; }
    }
}
