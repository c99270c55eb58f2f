using EVMETOR.Common.Common;

namespace JalviNo.eShop.CloudVIpService
{
    public static class Tools
    {
        /// <summary>
        /// Cloud amounts are in hundredths; the conversion is CloudMemberService's.
        /// </summary>
        public static decimal Amount2Decimal(object obj)
        {
            return CloudMemberService.Amount2Decimal(obj);
        }
    }
}
