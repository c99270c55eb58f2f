/*
 * Extension methods on Configuration that set up dependency registration for the web layer.
 * RegistServices maps each domain service contract to its implementation as a singleton with no
 * registration name, and registers the repository under its own type. UseWebApi runs the default
 * Autofac registration through UseApiRegist and returns the same configuration, so both methods
 * can be chained.
 */
using Autofac;
using JalviNo.eShop.FrameWorkLib.Autofac;
using JalviNo.eShop.FrameWorkLib.Components;
using JalviNo.eShop.FrameWorkLib.Configurations;
using JalviNo.eShop.FrameWorkLib.Modularization;
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Domain.Admin.Implement;
using JalviNo.CalteNo.Domain.Bas.Contract;
using JalviNo.CalteNo.Domain.Bas.Implement;
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Domain.Common.Implement;
using JalviNo.CalteNo.Domain.Pur.Contract;
using JalviNo.CalteNo.Domain.Pur.Implement;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Domain.Wsm.Implement;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Web
{
    public static class ConfigurationExtensions
    {
        public static Configuration UseWebApi(this Configuration configuration)
        {
            UseApiRegist();
            return configuration;
        }

        /// <summary>
        /// 注册领域服务
        /// </summary>
        public static Configuration RegistServices(this Configuration configuration)
        {
            // The repository is registered as its concrete type rather than behind an interface,
            // so consumers resolve EvmetorRepository directly.
            configuration.SetDefault<EvmetorRepository>(null, LifeStyle.Singleton);
            configuration.SetDefault<ISysSettingService, SysSettingService>(null, LifeStyle.Singleton);
            configuration.SetDefault<IOperService, OperService>(null, LifeStyle.Singleton);
            configuration.SetDefault<IOperGrantService, OperGrantService>(null, LifeStyle.Singleton);
            configuration.SetDefault<IBranchService, BranchService>(null, LifeStyle.Singleton);
            // IItemService is served by POItemService, so every item service consumer gets that
            // implementation.
            configuration.SetDefault<IItemService, POItemService>(null, LifeStyle.Singleton);
            configuration.SetDefault<ICustomerService, CustomerService>(null, LifeStyle.Singleton);
            configuration.SetDefault<ISheetNoService, SheetNoService>(null, LifeStyle.Singleton);
            configuration.SetDefault<IPriceService, PriceService>(null, LifeStyle.Singleton);
            configuration.SetDefault<IBaseCodeService, BaseCodeService>(null, LifeStyle.Singleton);
            configuration.SetDefault<ILogInService, LoginService>(null, LifeStyle.Singleton);
            configuration.SetDefault<IPOSetting, POSetting>(null, LifeStyle.Singleton);
            configuration.SetDefault<ISupplyService, SupplyService>(null, LifeStyle.Singleton);
            // Returning the instance lets callers chain further configuration calls.
            return configuration;
        }

        public static ContainerBuilder UseApiRegist()
        {
            ContainerBuilder builder = AufoFacConfig.DefaultRegist();
            // ToArray forces the whole assembly sequence to be enumerated; the resulting array is
            // not kept.
            RuntimeHelpers.GetAllAssemblies().ToArray();
            return builder;
        }
    }
}
