using System;
using EVMETOR.Common;

namespace JalviNo.eShop.CloudVIpService
{
    /// <summary>
    /// The merchant account of this installation at the cloud member service.
    /// </summary>
    public class CloudVipConfigDTO
    {
        public string MerchantId { get; set; }
        public string MerchantKey { get; set; }
        public string SecretOffset { get; set; }
    }

    public static class CloudVipConfig
    {
        /// <summary>
        /// Read from t_sys_system (cloud_MerchantId, cloud_PrivateSecretKey, cloud_PrivateSecretOffset).
        /// Null when the database cannot be read; empty values when the merchant is not set up.
        /// </summary>
        public static CloudVipConfigDTO GetCloudVipConfig()
        {
            try
            {
                return new CloudVipConfigDTO
                {
                    MerchantId = DBCommon.GetSystemValue_Service("cloud_MerchantId", ""),
                    MerchantKey = DBCommon.GetSystemValue_Service("cloud_PrivateSecretKey", ""),
                    SecretOffset = DBCommon.GetSystemValue_Service("cloud_PrivateSecretOffset", "")
                };
            }
            catch (Exception ex)
            {
                LogDal.SaveLog("读取云会员配置出错:", LogType.Error, "GetCloudVipConfig", "U", "", ex.Message);
                return null;
            }
        }
    }
}
