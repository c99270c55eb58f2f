using System.Drawing;

namespace iShopFSMini.Main.Properties
{
    /// <summary>
    /// The program's images, embedded beside the code (the original resource file is not in the
    /// repository; the .png files here are plain stand-ins: one coloured square per menu icon, a
    /// plain background with a title bar, and the minimise and close boxes).
    /// </summary>
    internal class Resources
    {
        private static Bitmap GetImage(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("iShopFSMini.Main.Properties." + name + ".png"));
        }

        internal static Bitmap bar_tag { get { return GetImage("bar_tag"); } }
        internal static Bitmap brand_tag { get { return GetImage("brand_tag"); } }
        internal static Bitmap card_make { get { return GetImage("card_make"); } }
        internal static Bitmap item_input { get { return GetImage("item_input"); } }
        internal static Bitmap main_bg { get { return GetImage("main_bg"); } }
        internal static Bitmap main_close { get { return GetImage("main_close"); } }
        internal static Bitmap main_min { get { return GetImage("main_min"); } }
        internal static Bitmap nomal_tag { get { return GetImage("nomal_tag"); } }
        internal static Bitmap stor_money { get { return GetImage("stor_money"); } }
    }
}
