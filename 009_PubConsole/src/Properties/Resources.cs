/*
 * Exposes the button images from the embedded resource set as bitmaps that are loaded on demand. A
 * missing image, or a resource of another type, comes back as null instead of throwing.
 */
using System.Drawing;
using System.Resources;

namespace PubConsole.Properties
{
    /// <summary>
    /// 按钮图片（Properties/Resources.resx）；resx 中没有的图片为 null，按钮只显示文字
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager _manager;

        internal static ResourceManager ResourceManager
        {
            // Created on first use and then reused. The base name must match the resource name
            // embedded in this assembly, or every Get returns nothing.
            get { return _manager ?? (_manager = new ResourceManager("PubConsole.Properties.Resources", typeof(Resources).Assembly)); }
        }

        private static Bitmap Get(string name)
        {
            return ResourceManager.GetObject(name) as Bitmap;
        }

        internal static Bitmap Add { get { return Get("Add"); } }
        internal static Bitmap Choose { get { return Get("Choose"); } }
        internal static Bitmap Delete { get { return Get("Delete"); } }
        internal static Bitmap Export { get { return Get("Export"); } }
        internal static Bitmap Import { get { return Get("Import"); } }
        internal static Bitmap SetForm { get { return Get("SetForm"); } }
    }
}
