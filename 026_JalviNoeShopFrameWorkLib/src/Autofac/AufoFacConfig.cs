using Autofac;
using Autofac.Features.ResolveAnything;

namespace JalviNo.eShop.FrameWorkLib.Autofac
{
    /// <summary>
    /// A container builder with the default registration: any concrete class resolves as itself.
    /// </summary>
    public static class AufoFacConfig
    {
        public static ContainerBuilder DefaultRegist()
        {
            ContainerBuilder builder = new ContainerBuilder();
            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());
            return builder;
        }
    }
}
