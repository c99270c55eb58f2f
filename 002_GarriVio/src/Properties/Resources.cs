using System.Drawing;

namespace GarriVio.Properties
{
    /// <summary>
    /// The program's images, embedded beside the code (the original resource file is not in the
    /// repository; leftbar.png is a plain stand-in for the main form's left bar).
    /// </summary>
    internal class Resources
    {
        private static Bitmap _leftbar;

        internal static Bitmap leftbar
        {
            get
            {
                if (_leftbar == null)
                {
                    _leftbar = new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("GarriVio.Properties.leftbar.png"));
                }
                return _leftbar;
            }
        }
    }
}
