namespace iShopFSMini.Infrastructure
{
    /// <summary>
    /// A plug-in module of the iShopFSMini main menu. The class is public with a parameterless
    /// constructor and names its module with [System.ComponentModel.Description("模块名")].
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Opens the module.
        /// </summary>
        void LoadPlugin();
    }
}
