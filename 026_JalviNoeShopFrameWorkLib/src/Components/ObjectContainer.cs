using Autofac;
using JalviNo.eShop.FrameWorkLib.Configurations;

namespace JalviNo.eShop.FrameWorkLib.Components
{
    /// <summary>
    /// The container built by the start-up chain (Configuration.BuildContainer), for code that
    /// takes its services from it.
    /// </summary>
    public static class ObjectContainer
    {
        public static T Resolve<T>()
        {
            return Configuration.Instance.Container.Resolve<T>();
        }
    }
}
