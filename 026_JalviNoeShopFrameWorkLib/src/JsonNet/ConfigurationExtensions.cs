using Autofac;
using JalviNo.eShop.FrameWorkLib.Configurations;
using Newtonsoft.Json;

namespace JalviNo.eShop.FrameWorkLib.JsonNet
{
    /// <summary>
    /// The Json.NET step of the start-up chain.
    /// </summary>
    public static class ConfigurationExtensions
    {
        /// <summary>
        /// Makes Json.NET the serializer: one shared JsonSerializer with the default settings.
        /// </summary>
        public static Configuration UseJsonNet(this Configuration configuration)
        {
            configuration.Builder.RegisterInstance(JsonSerializer.CreateDefault()).As<JsonSerializer>();
            return configuration;
        }
    }
}
