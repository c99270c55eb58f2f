/*
 * Reads the Product setting from the XML config file and maps it to one of three plugin folders,
 * creating the folder if it is missing. It then loads that folder through PluginManage into a
 * name-to-value dictionary and hands the names to the view. InitModules must run before
 * LoadModuleByName, which resolves one stored value, loads that plugin and then asks the view to
 * show modules.
 */
using System;
using System.Collections.Generic;
using iShopFSMini.Infrastructure;
using System.IO;

namespace iShopFSMini.Main
{
    class MainPresenter
    {
        private IPluginView view;
        /// <summary>
        /// Holds the module name shown in the view as the key and the value passed to
        /// PluginManage.Resolve; it stays null until InitModules assigns it.
        /// </summary>
        private Dictionary<string, string> _plugins;

        /// <summary>
        /// These three folders sit under the application base directory; the Product setting
        /// decides which one InitModules loads from.
        /// </summary>
        public static readonly string pluginsPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"\plugins";

        public static readonly string pluginsPathEShopFS5 = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"\pluginsEShopFS5";

        public static readonly string EpluginsPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"\Eplugins";

        public MainPresenter(IPluginView view)
        {
            this.view = view;
        }

        /// <summary>
        /// 读取配置文件中的产品类型
        /// </summary>
        private string InitSettings()
        {
            return SIXmlEditor.GetXmlNode(System.Windows.Forms.Application.StartupPath + "\\" + AppInfo.ConfigFile, "MMSSETTINGS", "Product", "");
        }

        public void InitModules()
        {
            // Matching is exact and case-sensitive after trimming: "ishopfs" uses plugins,
            // "eShopfs5" uses pluginsEShopFS5, and CalteNo, eshop4, eBeauty5, eshop5, eWeight5 and
            // eBeauty5.5 all share Eplugins.
            string sp = InitSettings();
            if (sp.Trim() != "" && sp.Trim() == "ishopfs")
            {
                // The folder is created when absent, so Load is always given a directory that
                // exists.
                if (!System.IO.Directory.Exists(pluginsPath))
                {
                    System.IO.Directory.CreateDirectory(pluginsPath);
                }
                _plugins = PluginManage.Load(pluginsPath);
            }
            else if (sp.Trim() != "" && sp.Trim() == "eShopfs5")
            {
                if (!System.IO.Directory.Exists(pluginsPathEShopFS5))
                {
                    System.IO.Directory.CreateDirectory(pluginsPathEShopFS5);
                }
                _plugins = PluginManage.Load(pluginsPathEShopFS5);
            }
            else if (sp.Trim() != "" && sp.Trim() == "CalteNo") 
            {
                if (!System.IO.Directory.Exists(EpluginsPath))
                {
                    System.IO.Directory.CreateDirectory(EpluginsPath);
                }
                _plugins = PluginManage.Load(EpluginsPath);
            }
            else if (sp.Trim() != "" && sp.Trim() == "eshop4") 
            {
                if (!System.IO.Directory.Exists(EpluginsPath))
                {
                    System.IO.Directory.CreateDirectory(EpluginsPath);
                }
                _plugins = PluginManage.Load(EpluginsPath);
            }
            else if (sp.Trim() != "" && sp.Trim() == "eBeauty5")
            {
                if (!System.IO.Directory.Exists(EpluginsPath))
                {
                    System.IO.Directory.CreateDirectory(EpluginsPath);
                }
                _plugins = PluginManage.Load(EpluginsPath);
            }
            else if (sp.Trim() != "" && sp.Trim() == "eshop5")
            {
                if (!System.IO.Directory.Exists(EpluginsPath))
                {
                    System.IO.Directory.CreateDirectory(EpluginsPath);
                }
                _plugins = PluginManage.Load(EpluginsPath);
            }
            else if (sp.Trim() != "" && sp.Trim() == "eWeight5")
            {
                if (!System.IO.Directory.Exists(EpluginsPath))
                {
                    System.IO.Directory.CreateDirectory(EpluginsPath);
                }
                _plugins = PluginManage.Load(EpluginsPath);
            }
            else if (sp.Trim() != "" && sp.Trim() == "eBeauty5.5")
            {
                if (!System.IO.Directory.Exists(EpluginsPath))
                {
                    System.IO.Directory.CreateDirectory(EpluginsPath);
                }
                _plugins = PluginManage.Load(EpluginsPath);
            }

            // Any other Product value, or a Load that returned null, leaves _plugins null; the
            // empty dictionary means the view receives an empty list instead of the loop throwing.
            if (_plugins == null)
            {
                _plugins = new Dictionary<string, string>();
            }
            List<string> ss = new List<string>();
            foreach (KeyValuePair<string, string> kvp in _plugins)
            {
                ss.Add(kvp.Key);
            }
            // Only the keys reach the view, and they are what LoadModuleByName later expects as
            // ModuleName.
            view.SetModules(ss);
        }

        public void LoadModuleByName(string ModuleName)
        {
            // Calling this before InitModules indexes a null dictionary and throws, and a name
            // that is not a key throws KeyNotFoundException. The view is asked to show modules
            // only after LoadPlugin returns.
            IPlugin plugin = PluginManage.Resolve(_plugins[ModuleName]);
            plugin.LoadPlugin();
            view.ShowModules();
        }
    }
}
