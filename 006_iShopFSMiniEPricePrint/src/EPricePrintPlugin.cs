using System.ComponentModel;
using iShopFSMini.Infrastructure;

namespace iShopFSMini.EPricePrint
{
    /// <summary>
    /// 价格标签: the main menu's price-tag module; opens the price-tag window.
    /// </summary>
    [Description("价格标签")]
    public class EPricePrintPlugin : IPlugin
    {
        public void LoadPlugin()
        {
            new MainForm(PrintType.价签).Show();
        }
    }
}
