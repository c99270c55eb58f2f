using System;
using System.Collections.Generic;

namespace iShopFSMini.Main
{
    /// <summary>
    /// Any use is a compile error. IPluginView replaces this interface.
    /// </summary>
    [Obsolete("使用iShopFSMini.Infrastructure.IPluginView", true)]
    interface IMainView
    {
        void SetModules(List<String> moduleNames);
        void ShowModules();
    }
}
