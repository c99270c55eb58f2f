/*
 * Reads a GB2312 text file into a DataTable and writes a DataTable back out as tab-separated text.
 * GetDatatable splits each trimmed line on the first delimiter it finds, checking tab, then comma,
 * then space. A line with none of these becomes a one-cell row, blank lines are skipped, and the
 * column count follows the widest row. DataTableToTxt replaces any existing file and reports
 * failure by returning false instead of throwing.
 */
using JalviNo.CalteNo.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Data;

namespace JalviNo.CalteNo.Common
{
    public class TxtHelper
    {
        public static DataTable GetDatatable(string path, bool hasColumnHeader = false)
        {
            var dt = new DataTable();
            var rows = new List<List<string>>();
            var maxColumnCount = 0;
            using (var sr = new StreamReader(path,Encoding.GetEncoding("gb2312"))){
                string myLine;
                while ((myLine = sr.ReadLine()) != null)
                {
                    // Each pass strips only one character kind, so the order matters. For example,
                    // "\t,a,b, " becomes "a,b,": the trailing comma sits before the space, so
                    // TrimEnd(',') never reaches it, and the later split yields the three cells a,
                    // b and an empty one.
                    string clearstr = myLine.TrimStart('\t').TrimStart(',').TrimStart(' ').TrimEnd('\t').TrimEnd(',').TrimEnd(' ');
                    myLine = clearstr;
                    // Only the first delimiter found is used. "a\tb c" splits on the tab into two
                    // cells and keeps "b c" whole, so rows can differ in length.
                    if (myLine.Contains('\t'))
                    {
                         var itemRows = myLine.Split('\t').ToList();
                         rows.Add(itemRows);
                        if (itemRows.Count > maxColumnCount)
                        {
                            maxColumnCount = itemRows.Count;
                        }
                    }
                    else if (myLine.Contains(','))
                    {
                        var itemRows = myLine.Split(',').ToList();
                         rows.Add(itemRows);
                        if (itemRows.Count > maxColumnCount)
                        {
                            maxColumnCount = itemRows.Count;
                        }
                    }
                    else if(myLine.Contains(' '))
                    {
                        var itemRows =  myLine.Split(' ').ToList();
                        rows.Add(itemRows);
                        if (itemRows.Count > maxColumnCount)
                        {
                            maxColumnCount = itemRows.Count;
                        }
                    }
                    else if (!string.IsNullOrEmpty(myLine.Trim()))
                    {
                        var itemRows = new string[] { myLine.Trim() }.ToList();
                        rows.Add(itemRows);
                        if (itemRows.Count > maxColumnCount)
                        {
                            maxColumnCount = itemRows.Count;
                        }
                    }
                }   
            }
            // Without a header, the columns are named C0, C1 and so on up to the widest row. Rows
            // of widths 2 and 3 give C0, C1 and C2.
            if(!hasColumnHeader){
                for (int i = 0; i < maxColumnCount; i++)
                {
                    dt.Columns.Add(string.Format("C{0}", i.ToString()));
                }
            }
            else
            {
                // The first row supplies the column names, and an empty file returns a table with
                // no columns. Duplicate header cells make Columns.Add throw.
                var columnHeader = rows.FirstOrDefault();
                if (columnHeader != null)
                {
                    foreach(var c in columnHeader)
                        dt.Columns.Add(c);
                }
                else
                {
                    return dt;
                }
                // Rows wider than the header get extra Cn columns numbered from the header's
                // count. A header a,b with a three-cell row adds C2.
                if (columnHeader.Count < maxColumnCount)
                {
                    for (int i = columnHeader.Count; i < maxColumnCount; i++)
                    {
                        dt.Columns.Add(string.Format("C{0}", i.ToString()));
                    }
                }
            }
            for (int i = 0; i < rows.Count; i++)
            {
                // The header row is skipped here because it has already named the columns.
                if (hasColumnHeader && i == 0)
                    continue;
                var rdata = rows[i];
                DataRow row = dt.NewRow();
                // Cells are filled by position, and a row shorter than the table leaves its
                // remaining columns DBNull.
                for (int j = 0; j < rdata.Count; j++)
                {
                    string value = rdata[j];
                    row[j] = value;
                }//end column for
                dt.Rows.Add(row);

            }//end row for
            return dt;
        }


        /// <summary>
        /// DataTable转TXT文本
        /// </summary>
        /// <param name="vContent">要转成TXT的DataTable表</param>
        /// <param name="vOutputFilePath"> 输出TXT的文件路径</param>
        /// <returns></returns>
        public static bool DataTableToTxt(DataTable vContent, string vOutputFilePath, string encodStr = "UTF-8")
        {
            // Any exception, such as a locked file or an unknown encoding name, is caught and
            // turned into false.
            try
            {
                //如果指定文件已存在，删除该文件
                if (File.Exists(vOutputFilePath))
                {
                    File.Delete(vOutputFilePath);
                }
                //创建文件路径
                FileInfo _FInfo = new FileInfo(vOutputFilePath);
                // Missing parent folders are created first so that WriteAllText has a directory to
                // write into.
                if (!_FInfo.Directory.Exists)
                {
                    _FInfo.Directory.Create();
                }
                //打开StringBuilder
                StringBuilder _SBuilder = new StringBuilder();
                //遍历DataTable行    
                foreach (DataRow dr in vContent.Rows)
                {
                    //遍历DataTable列    
                    for (int i = 0; i < vContent.Columns.Count; i++)
                    {
                        // Each cell is trimmed. Cells are joined by tabs, with CRLF after the last
                        // column, so a table with no columns writes nothing for its rows.
                        _SBuilder.Append(dr[i].ToString().Trim());
                        _SBuilder.Append(i == vContent.Columns.Count - 1 ? "\r\n" : "\t");
                    }
                }
                //写入文件并保存
                File.WriteAllText(vOutputFilePath, _SBuilder.ToString(), Encoding.GetEncoding(encodStr));
                return true;
            }
            catch
            {
                return false;
            }
        }


    }
}
