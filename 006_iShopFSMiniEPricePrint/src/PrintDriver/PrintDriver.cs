using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using iShopFsMini.Printe;

namespace iShopFSMini.EPricePrint.PrintDriver
{
    /// <summary>
    /// 打印设置 of a print type: the label printer of the driver (empty or NONE prints through
    /// Windows printing) and the Windows printer.
    /// </summary>
    public class PrtSet
    {
        public string printName { get; set; } = "NONE";
        public string winPrintName { get; set; } = string.Empty;
    }

    /// <summary>
    /// The label-printer driver. The vendors' raw drivers are devices this repository does not
    /// hold: the labels go to the set printer through the print spooler, drawn as for Windows
    /// printing.
    /// </summary>
    public class PrintDriverFactory
    {
        public static bool ComPrint(PrintType printType, Repeater repeater, DataTable source, ref string message)
        {
            PrtSet set = new PrintSetHelper().LoadSetForFile(printType);
            try
            {
                using (System.Drawing.Printing.PrintDocument doc = new System.Drawing.Printing.PrintDocument())
                {
                    doc.PrinterSettings.PrinterName = set.printName;
                    if (!doc.PrinterSettings.IsValid)
                    {
                        message = "打印机不可用：" + set.printName;
                        return false;
                    }
                    RepeaterPrint printer = new RepeaterPrint(repeater, source);
                    doc.PrintPage += (s, e) => e.HasMorePages = printer.PrintPage(e.Graphics);
                    doc.Print();
                }
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }
    }
}

namespace iShopFSMini.EPricePrint
{
    /// <summary>
    /// 打印设置文件: PrintSet\&lt;type&gt;.xml beside the program.
    /// </summary>
    public class PrintSetHelper
    {
        private static string GetFile(PrintType printType)
        {
            return Path.Combine(Application.StartupPath, "PrintSet", printType + ".xml");
        }

        /// <summary>
        /// The saved setting, or a new one (Windows printing) when none is saved.
        /// </summary>
        public PrintDriver.PrtSet LoadSetForFile(PrintType printType)
        {
            string file = GetFile(printType);
            if (!File.Exists(file))
                return new PrintDriver.PrtSet();
            using (FileStream stream = File.OpenRead(file))
                return (PrintDriver.PrtSet)new XmlSerializer(typeof(PrintDriver.PrtSet)).Deserialize(stream);
        }

        /// <summary>
        /// 打印机: the Windows printer of the print type.
        /// </summary>
        public string LoadSetPrintName(PrintType printType)
        {
            return LoadSetForFile(printType).winPrintName;
        }

        public void SaveSet(PrintType printType, PrintDriver.PrtSet set)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(GetFile(printType)));
            using (FileStream stream = File.Create(GetFile(printType)))
                new XmlSerializer(typeof(PrintDriver.PrtSet)).Serialize(stream, set);
        }
    }
}
