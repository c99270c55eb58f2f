// Stands in for Gma.QrCodeNet (QrCode.Net, not served here): GraphicsRenderer and FixedModuleSize, which draw a
// QR code's modules into an image (System.Drawing) of a fixed module size with a quiet zone around it.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public enum QuietZoneModules
    {
        Zero = 0,
        Two = 2,
        Four = 4
    }

    public class FixedModuleSize
    {
        public FixedModuleSize(int moduleSize, QuietZoneModules quietZoneModules)
        {
            ModuleSize = moduleSize;
            QuietZoneModules = quietZoneModules;
        }

        public int ModuleSize { get; private set; }

        public QuietZoneModules QuietZoneModules { get; private set; }
    }

    public class GraphicsRenderer
    {
        private readonly FixedModuleSize _size;
        private readonly Brush _darkBrush;
        private readonly Brush _lightBrush;

        public GraphicsRenderer(FixedModuleSize fixedModuleSize, Brush darkBrush, Brush lightBrush)
        {
            _size = fixedModuleSize;
            _darkBrush = darkBrush;
            _lightBrush = lightBrush;
        }

        public void WriteToStream(BitMatrix matrix, ImageFormat imageFormat, Stream stream)
        {
            int quiet = (int)_size.QuietZoneModules;
            int module = _size.ModuleSize;
            int side = (matrix.Width + 2 * quiet) * module;
            using (Bitmap bitmap = new Bitmap(side, side))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.FillRectangle(_lightBrush, 0, 0, side, side);
                    for (int i = 0; i < matrix.Width; i++)
                        for (int j = 0; j < matrix.Width; j++)
                            if (matrix[i, j])
                                g.FillRectangle(_darkBrush, (i + quiet) * module, (j + quiet) * module, module, module);
                }
                bitmap.Save(stream, imageFormat);
            }
        }
    }
}
