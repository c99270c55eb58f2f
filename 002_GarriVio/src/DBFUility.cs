/*
 * Reads delimited GB2312 text files into a DataTable and writes a DataTable back out as delimited
 * text. GetTextData reads line by line and splits each line with SplitOutsideQuotes, so a
 * delimiter inside a quoted field does not break it. It then converts each field by the target
 * column's type through the SIString helpers. SetTxtData and SetTxtData2 walk rows and columns to
 * build one line per row, optionally cutting columns to a fixed width; the first wraps string
 * columns in double quotes and the second does not. The caller must create the DataTable's columns
 * before import, because their count and types drive parsing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Data.Odbc;
namespace GarriVio
{
    public class DBFUility
    {
        
        
        /// <summary>
        /// 导入
        /// </summary>
        public static void GetTextData(DataTable importDt, string fileName, string splitflag)
        {
            //打开文本文件 
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // GB2312 is used both here and in the writers, so text written by SetTxtData reads
                // back with the same characters.
                using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("GB2312")))
                {
                    string strLine = string.Empty;
                    while ((strLine = sr.ReadLine()) != null)
                    {
                        // The delimiter is matched as a whole string, except inside a quoted field,
                        // and empty fields are kept, so "a,,b" with "," gives three fields and column
                        // positions stay aligned.
                        string[] value = SplitOutsideQuotes(strLine, splitflag);
                        // A line with fewer fields than the table has columns is skipped. A blank
                        // line gives one empty field, so it is skipped whenever the table has two
                        // or more columns. Fields beyond the column count are ignored.
                        if (importDt.Columns.Count > value.Length)
                        {
                            continue;
                        }
                        // Values are built in column order because Rows.Add maps an object array
                        // to columns by position.
                        object[] r = new object[importDt.Columns.Count];
                        for (int i = 0; i < importDt.Columns.Count; i++)
                        {
                            if (importDt.Columns[i].DataType == typeof(decimal))
                            {
                                r[i] = SIString.TryDec(value[i]);
                            }
                            else if (importDt.Columns[i].DataType == typeof(int))
                            {
                                r[i] = SIString.TryInt(value[i]);
                            }
                            else if (importDt.Columns[i].DataType == typeof(short))
                            {
                                r[i] = SIString.TryShort(value[i]);
                            }
                            else if (importDt.Columns[i].DataType == typeof(long))
                            {
                                r[i] = SIString.TryLong(value[i]);
                            }
                            else
                            {
                                // Strips every double quote, both the enclosing pair that
                                // SplitOutsideQuotes keeps and any quote inside the text, so a
                                // field read as "12" TV" (with its quotes) is stored as 12 TV.
                                r[i] = SIString.TryStr(value[i]).Replace("\"", "");
                            }
                        }
                        importDt.Rows.Add(r);
                    }
                }
            }
        }
        /// <summary>
        /// Splits a line on a delimiter string, scanning character by character and tracking
        /// whether the scan is inside a quoted field; quote characters stay in the field text.
        /// Example with ",": the line "12" TV",5 gives "12" TV" and 5. The quote after 12 is
        /// followed by a space, not the delimiter, so it does not close the field. With an empty
        /// delimiter the whole line is one field.
        /// </summary>
        private static string[] SplitOutsideQuotes(string line, string splitflag)
        {
            List<string> fields = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool inQuotes = false;
            int i = 0;
            while (i < line.Length)
            {
                // A quote opens a field only at its start and closes it only before the delimiter
                // or the line end, so a quote inside a name (12" TV) stays text.
                if (line[i] == '"' && (inQuotes ? (i + 1 == line.Length || string.CompareOrdinal(line, i + 1, splitflag, 0, splitflag.Length) == 0) : sb.Length == 0))
                {
                    inQuotes = !inQuotes;
                    sb.Append(line[i]);
                    i++;
                }
                else if (!inQuotes && !string.IsNullOrEmpty(splitflag) && i + splitflag.Length <= line.Length
                    && string.CompareOrdinal(line, i, splitflag, 0, splitflag.Length) == 0)
                {
                    fields.Add(sb.ToString());
                    sb.Length = 0;
                    // Advances past the whole delimiter so a multi-character delimiter is consumed
                    // in one step and never matched twice.
                    i += splitflag.Length;
                }
                else
                {
                    sb.Append(line[i]);
                    i++;
                }
            }
            // The text after the last delimiter is always added. A line ending in the delimiter
            // therefore gets a trailing empty field, and an empty line gives one empty field.
            fields.Add(sb.ToString());
            return fields.ToArray();
        }
        /// <summary>
        /// 文本添加记录 
        /// </summary>
        public static Boolean SetTxtData(DataTable dt, string saveFileName, string splitflag, int[] colsWidth)
        {
            int[] colsWidth1 = colsWidth;
            // Creates or overwrites the file and writes one line per row, with string columns
            // wrapped in double quotes and fields joined by splitflag. Returns true once writing
            // finishes; IO errors surface as exceptions because nothing here catches them.
            using (FileStream fs = new FileStream(saveFileName, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("GB2312")))
                {
                    string item = string.Empty;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        item = string.Empty;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            // Fixed width applies only when a width is given for this column and
                            // is below the column's MaxLength. DataColumn.MaxLength is -1 unless
                            // set, so columns without a limit are written in full. Example: width
                            // 5 with MaxLength 10 turns abc into "abc  " and abcdefg into abcde.
                            if (colsWidth != null && colsWidth.Length > 0 && colsWidth[j] > 0 && colsWidth[j] < dt.Columns[j].MaxLength)
                            {
                                string i1 = dt.Rows[i][j].ToString().PadRight(colsWidth[j]);
                                if (dt.Columns[j].DataType == typeof(string))
                                    item += "\"" + i1.Substring(0, colsWidth[j]) + "\"" + splitflag;
                                else item += i1.Substring(0, colsWidth[j]) + splitflag;
                            }

                            else
                            {
                                if (dt.Columns[j].DataType == typeof(string))
                                    item += "\"" + dt.Rows[i][j].ToString() + "\"" + splitflag;
                                else item += dt.Rows[i][j].ToString() + splitflag;
                            }
                        }
                        // Removes the last character, which is the trailing delimiter when the
                        // delimiter is a single character.
                        item = item.Remove(item.Length - 1);
                        // A row left with no text after the removal is not written, for example a
                        // single non-string column with an empty value.
                        if (!string.IsNullOrEmpty(item))
                            sw.WriteLine(item);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 文本添加记录
        /// </summary>
        public static Boolean SetTxtData2(DataTable dt, string saveFileName, string splitflag, int[] colsWidth)
        {
            int[] colsWidth1 = colsWidth;
            // Produces the same output as SetTxtData except that string columns are not quoted, so
            // both branches of each type check write the same text.
            using (FileStream fs = new FileStream(saveFileName, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("GB2312")))
                {
                    string item = string.Empty;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        item = string.Empty;
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            if (colsWidth != null && colsWidth.Length > 0 && colsWidth[j] > 0 && colsWidth[j] < dt.Columns[j].MaxLength)
                            {
                                string i1 = dt.Rows[i][j].ToString().PadRight(colsWidth[j]);
                                if (dt.Columns[j].DataType == typeof(string))
                                    item += i1.Substring(0, colsWidth[j]) + splitflag;
                                else item += i1.Substring(0, colsWidth[j]) + splitflag;
                            }

                            else
                            {
                                if (dt.Columns[j].DataType == typeof(string))
                                    item += dt.Rows[i][j].ToString() + splitflag;
                                else item += dt.Rows[i][j].ToString() + splitflag;
                            }
                        }
                        item = item.Remove(item.Length - 1);
                        if (!string.IsNullOrEmpty(item))
                            sw.WriteLine(item);
                    }
                }
            }
            return true;
        }
    }
}
