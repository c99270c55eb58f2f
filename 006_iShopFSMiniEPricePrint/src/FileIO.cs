using System.Collections.Generic;
using System.IO;
using System.Text;

namespace iShopFSMini.EPricePrint
{
    public class FileIO
    {
        /// <summary>
        /// 写文本文件: one line per entry (UTF-8), replacing the file.
        /// </summary>
        public static void SetTxtData(List<string> lines, string fileName)
        {
            File.WriteAllLines(fileName, lines, Encoding.UTF8);
        }
    }
}
