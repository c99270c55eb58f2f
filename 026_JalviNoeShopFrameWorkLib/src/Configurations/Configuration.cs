using Autofac;

namespace JalviNo.eShop.FrameWorkLib.Configurations
{
    /// <summary>
    /// The framework's start-up configuration: Create() begins the fluent chain
    /// (UseAutofac ... BuildContainer) that a program runs once at start.
    /// </summary>
    public partial class Configuration
    {
        /// <summary>
        /// The configuration made by the last Create().
        /// </summary>
        public static Configuration Instance { get; private set; }

        /// <summary>
        /// The Autofac builder that UseAutofac sets up; the registrations of the chain go here.
        /// </summary>
        public ContainerBuilder Builder { get; internal set; }

        /// <summary>
        /// The container made by BuildContainer.
        /// </summary>
        public IContainer Container { get; internal set; }

        private Configuration() { }

        public static Configuration Create()
        {
            Instance = new Configuration();
            return Instance;
        }
    }
}
