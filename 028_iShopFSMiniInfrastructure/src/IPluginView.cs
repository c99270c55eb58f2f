using System.Collections.Generic;

namespace iShopFSMini.Infrastructure
{
    /// <summary>
    /// The view that lists the plug-in modules.
    /// </summary>
    public interface IPluginView
    {
        void SetModules(List<string> moduleNames);
        void ShowModules();
    }
}
