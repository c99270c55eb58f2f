using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using iShopFSMini.EPricePrint;
using iShopFsMini.Printe;

namespace iShopFsMini.PrintDesign
{
    /// <summary>
    /// 模板存储: the templates of each print type, one XML file each in PrintStyle\&lt;type&gt;\
    /// beside the program. defaultItem names the built-in template that is used while no file of
    /// that name exists.
    /// </summary>
    public class Store
    {
        public static string defaultItem = "默认";

        public static string GetFolder(PrintType printType)
        {
            return Path.Combine(Application.StartupPath, "PrintStyle", printType.ToString());
        }

        /// <summary>
        /// The default template first, then the saved ones by name.
        /// </summary>
        public static List<string> GetNames(PrintType printType)
        {
            List<string> names = new List<string> { defaultItem };
            string folder = GetFolder(printType);
            if (Directory.Exists(folder))
            {
                List<string> files = new List<string>(Directory.GetFiles(folder, "*.xml"));
                files.Sort();
                foreach (string file in files)
                {
                    string name = Path.GetFileNameWithoutExtension(file);
                    if (!names.Contains(name))
                        names.Add(name);
                }
            }
            return names;
        }

        public static Repeater Load(string name, PrintType printType)
        {
            string file = Path.Combine(GetFolder(printType), name + ".xml");
            if (!File.Exists(file))
                return CreateDefault(name);
            using (FileStream stream = File.OpenRead(file))
                return (Repeater)new XmlSerializer(typeof(Repeater)).Deserialize(stream);
        }

        public static void Save(Repeater repeater, PrintType printType)
        {
            Directory.CreateDirectory(GetFolder(printType));
            using (FileStream stream = File.Create(Path.Combine(GetFolder(printType), repeater.Name + ".xml")))
                new XmlSerializer(typeof(Repeater)).Serialize(stream, repeater);
        }

        /// <summary>
        /// 默认价签: name, retail and member price, size and barcode on an 80 x 40 mm label.
        /// </summary>
        private static Repeater CreateDefault(string name)
        {
            Repeater repeater = new Repeater { Name = name };
            repeater.Body.ReapteHeadItems.Add(new ReapteHeadItem { Name = "商品名称", Field = "item_name", X = 5, Y = 5, Width = 290, Height = 25, FontSize = 11, Bold = true });
            repeater.Body.ReapteHeadItems.Add(new ReapteHeadItem { Name = "零售价信息", Text = "零售价:", Field = "sale_price", X = 5, Y = 35, Width = 290, Height = 30, FontSize = 16, Bold = true });
            repeater.Body.ReapteHeadItems.Add(new ReapteHeadItem { Name = "会员价信息", Text = "会员价:", Field = "vip_price", X = 5, Y = 70, Width = 140, Height = 20 });
            repeater.Body.ReapteHeadItems.Add(new ReapteHeadItem { Name = "规格", Text = "规格:", Field = "item_size", X = 5, Y = 95, Width = 140, Height = 20 });
            repeater.Body.ReapteHeadItems.Add(new ReapteHeadItem { Name = "条码", Field = "item_barcode", X = 150, Y = 70, Width = 140, Height = 45, IsBarcode = true });
            return repeater;
        }
    }

    public class ShareConver
    {
        /// <summary>
        /// 毫米转像素 at the given dpi.
        /// </summary>
        public static float mmTopx2(float mm, int dpi)
        {
            return mm / 25.4f * dpi;
        }
    }
}
