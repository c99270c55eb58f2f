using Autofac;
using Autofac.Builder;
using JalviNo.eShop.FrameWorkLib.Components;

namespace JalviNo.eShop.FrameWorkLib.Configurations
{
    /// <summary>
    /// Registration steps of the start-up chain: the default implementation of a service,
    /// optionally under a service name.
    /// </summary>
    public partial class Configuration
    {
        /// <summary>
        /// Registers TService as its own implementation.
        /// </summary>
        public Configuration SetDefault<TService>(string serviceName, LifeStyle life) where TService : class
        {
            Apply(Builder.RegisterType<TService>().AsSelf(), typeof(TService), serviceName, life);
            return this;
        }

        /// <summary>
        /// Registers TImpl as the implementation of TService.
        /// </summary>
        public Configuration SetDefault<TService, TImpl>(string serviceName, LifeStyle life)
            where TService : class
            where TImpl : class, TService
        {
            Apply(Builder.RegisterType<TImpl>().As<TService>(), typeof(TService), serviceName, life);
            return this;
        }

        private static void Apply<TImpl>(IRegistrationBuilder<TImpl, ConcreteReflectionActivatorData, SingleRegistrationStyle> registration,
            System.Type service, string serviceName, LifeStyle life)
        {
            if (serviceName != null)
            {
                registration.Named(serviceName, service);
            }
            if (life == LifeStyle.Singleton)
            {
                registration.SingleInstance();
            }
            else
            {
                registration.InstancePerDependency();
            }
        }
    }
}
