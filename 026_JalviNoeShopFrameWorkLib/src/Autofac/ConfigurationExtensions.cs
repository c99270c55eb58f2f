using Autofac;
using Autofac.Features.ResolveAnything;
using JalviNo.eShop.FrameWorkLib.Configurations;

namespace JalviNo.eShop.FrameWorkLib.Autofac
{
    /// <summary>
    /// The Autofac steps of the start-up chain.
    /// </summary>
    public static class ConfigurationExtensions
    {
        /// <summary>
        /// Makes Autofac the container: a new builder for the steps that follow.
        /// </summary>
        public static Configuration UseAutofac(this Configuration configuration)
        {
            configuration.Builder = new ContainerBuilder();
            return configuration;
        }

        /// <summary>
        /// Registers the configuration itself, so components can be handed it.
        /// </summary>
        public static Configuration RegisterCommonComponents(this Configuration configuration)
        {
            configuration.Builder.RegisterInstance(configuration).ExternallyOwned();
            return configuration;
        }

        /// <summary>
        /// Default registration: any concrete class not registered otherwise resolves as itself.
        /// </summary>
        public static Configuration UseAutofacDefaultRegist(this Configuration configuration)
        {
            configuration.Builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());
            return configuration;
        }

        /// <summary>
        /// Builds the container from everything registered in the chain; the last step.
        /// </summary>
        public static Configuration BuildContainer(this Configuration configuration)
        {
            configuration.Container = configuration.Builder.Build();
            return configuration;
        }
    }
}
