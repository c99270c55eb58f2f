using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using iShopFSMini.Infrastructure;
using Xunit;

namespace iShopFSMini.Main.Tests
{
    /// <summary>
    /// A plug-in module as the main menu finds it: a public IPlugin class named by its Description.
    /// The test copies this assembly into the plug-in folder; the copy records the call in the AppDomain.
    /// </summary>
    [Description("价格标签")]
    public class PriceTagTestPlugin : IPlugin
    {
        public void LoadPlugin()
        {
            AppDomain.CurrentDomain.SetData("iShopFSMini.Tests.Loaded", "价格标签");
        }
    }

    public class MainMenuTests
    {
        [Fact]
        public void PriceTagButtonOpensThePluginOfTheEditionFolder()
        {
            // The clothing edition 5 reads its plug-ins from pluginsEShopFS5 beside the program.
            string config = Application.StartupPath + "\\" + AppInfo.ConfigFile;
            File.WriteAllText(config,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><Config><MMSSETTINGS><add key=\"Product\" value=\"eShopfs5\" /></MMSSETTINGS></Config>");
            string folder = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"\pluginsEShopFS5";
            Directory.CreateDirectory(folder);
            string self = typeof(MainMenuTests).Assembly.Location;
            File.Copy(self, Path.Combine(folder, "iShopFSMini.TestPlugin.dll"), true);

            AppInfo.GrantStr = "1111111";
            AppDomain.CurrentDomain.SetData("iShopFSMini.Tests.Loaded", null);
            try
            {
                using (MainForm form = new MainForm())
                {
                    typeof(MainForm).GetMethod("picPriTag_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(form, new object[] { form, EventArgs.Empty });
                }
            }
            finally
            {
                // Application.StartupPath is the test host's folder: leave nothing there.
                File.Delete(config);
            }
            Assert.Equal("价格标签", AppDomain.CurrentDomain.GetData("iShopFSMini.Tests.Loaded"));
        }
    }
}
