using System.Configuration;

namespace EVMETOR.Common
{
    public static class Gfunc
    {
        /// <summary>
        /// The appSettings value of the host's config, or def when the key is missing.
        /// </summary>
        public static string GetConfigValue(string key, string def)
        {
            string value = ConfigurationManager.AppSettings[key];
            return value ?? def;
        }
    }
}
