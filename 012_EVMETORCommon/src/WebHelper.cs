using System;
using System.Configuration;

namespace EVMETOR.Common
{
    /// <summary>
    /// How this installation reaches its database: Cloud (the hosted AB database when one is set),
    /// Model (the model/demo database) or ServerConnSvr (a PC connected through the service centre,
    /// where the password pages are closed).
    /// </summary>
    public enum EnumConType
    {
        Cloud,
        Model,
        ServerConnSvr
    }

    public static class WebHelper
    {
        /// <summary>
        /// appSettings "ConType" names the member (any case). Missing or unknown gives Cloud, the
        /// type that changes nothing unless an AB connection has been set.
        /// </summary>
        public static EnumConType GetConType()
        {
            EnumConType conType;
            if (Enum.TryParse(ConfigurationManager.AppSettings["ConType"], true, out conType) && Enum.IsDefined(typeof(EnumConType), conType))
                return conType;
            return EnumConType.Cloud;
        }
    }
}
