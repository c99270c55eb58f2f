/*
 * Holds fixed, read-only text values shared across the component: several product display names
 * and an application code. GlobalVar copies ProductFullName, ProductSubShortName and APP_CODE into
 * every new instance, so changing them here changes those defaults.
 */
namespace JalviNo.CalteNo.PublicComponent
{
    /// <summary>
    /// 特殊常量集合. 
    /// </summary>
    public class Constants
    {       
        public static readonly string ProductFullName = "星辰eShop考拉母婴6.5";
        public static readonly string ProductsName = "星辰eShop考拉母婴6";
        public static readonly string ProductSubName = "考拉母婴6.5";
        public static readonly string ProductSubFullName = "星辰eShop考拉母婴6.5";
        public static readonly string ProductSubShortName = "eShop考拉6";
        public static readonly string ProductPosName = "星辰eShop考拉母婴门店6.5";
        /// <summary>
        /// 代码编号
        /// </summary>
        public static readonly string APP_CODE = "CALTENO";

        public static readonly string ProductSubName_MY = "考拉美业6.5";
    }
}
