/*
 * Builds byte sequences for a receipt printer: plain UTF-8 text, ESC/POS-style escape commands for
 * print mode, alignment and absolute position, and dash separator lines. Column layouts rely on an
 * estimated width of each string, 24 dots per character matched by IsChinese and 12 otherwise,
 * measured against the paper width given to the constructor (424 by default). GetOffset subtracts
 * that estimate from the width, so text placed there with SetLocation ends at the right edge. The
 * multi-column methods assemble text and position commands in a fixed 100-byte scratch buffer and
 * return only the used part.
 */
using System;
using System.Text;

namespace JalviNo.CalteNo.Common
{
    public class BluetoothPrintHelper
    {
        public string DashLine
        {
            get
            {
                string result = "";
                // The default width returns a fixed line; any other width gets one dash per 12
                // dots, rounded down, so 384 gives 32 dashes.
                if (_widthPixel == 424)
                {
                    return "-----------------------------------\n";
                }
                double loop = Math.Floor(_widthPixel / 12d);
                for (int i = 0; i < loop; i++)
                {
                    result += "-";
                }
                return result + "\n";
            }
        }

        public string DashLine2
        {
            get
            {
                return "---------------------------------------------\n";
            }
        }

        private int _widthPixel;

        public BluetoothPrintHelper():this( 424)
        {
        }

        public BluetoothPrintHelper(int widthPixel)
        {
            _widthPixel = widthPixel;
        }

        /*-----函数部分-----*/

        //打印普通文字信息
        public byte[] GetText(string text)
        {
            //通过UTF8编码，String类型转换Byte类型
            return Encoding.UTF8.GetBytes(text);
        }

        //大号字体打印
        public byte[] GetLargeText(string text, byte size)
        {
            // The result is ESC ! size, the text, then ESC ! 0 to restore normal mode; "AB" gives
            // 8 bytes: 27, 33, size, 65, 66, 27, 33, 0.
            byte[] bText = Encoding.UTF8.GetBytes(text);
            byte[] bCommand = new byte[6 + bText.Length];

            bCommand[0] = (byte)27;
            bCommand[1] = (byte)33;
            bCommand[2] = size;

            Array.Copy(bText, 0, bCommand, 3, bText.Length);
            bCommand[bCommand.Length - 3] = (byte)27;
            bCommand[bCommand.Length - 2] = (byte)33;
            bCommand[bCommand.Length - 1] = 0;

            return bCommand;
        }

        //对齐格式化函数
        public byte[] GetAligment(byte alignment)
        {
            //explanation: 1-center    2-right
            byte[] bCommand = new byte[4];
            bCommand[0] = (byte)27;
            bCommand[1] = (byte)97;
            bCommand[2] = alignment;
            return bCommand;
        }

        //两列格式化（左对齐，右对齐）
        public byte[] GetTwoColumn(string content1, string content2)
        {
            // The left text, the position command and the right text must together encode to at
            // most 100 bytes, or Array.Copy throws.
            byte[] bCommand = new byte[100];
            byte[] bTemp;
            int iLength = 0;

            bTemp = GetText(content1);
            Array.Copy(bTemp, 0, bCommand, iLength, bTemp.Length);
            iLength += bTemp.Length;

            // For "Total" at width 424 the estimate is 5 × 12 = 60, giving offset 364 and position
            // bytes 27, 36, 108, 1.
            bTemp = SetLocation(GetOffset(content2));
            Array.Copy(bTemp, 0, bCommand, iLength, bTemp.Length);
            iLength += bTemp.Length;

            bTemp = GetText(content2);
            Array.Copy(bTemp, 0, bCommand, iLength, bTemp.Length);

            iLength += bTemp.Length;

            byte[] returnByte=new byte[iLength];

            Array.Copy(bCommand,0,returnByte,0,returnByte.Length);
            return returnByte;
            
        }

        /// <summary>
        /// The middle column always starts at dot 250 whatever the width, and the right column is
        /// right-aligned as in GetTwoColumn.
        /// </summary>
        public byte[] GetThreeColumn(string left, string middle, string right)
        {
            int iLength = 0;
            byte[] bCommand = new byte[100];
            byte[] temp = new byte[0];

            //左边
            temp = GetText(left);
            Array.Copy(temp, 0, bCommand, iLength, temp.Length);
            iLength += temp.Length;

            //中间
            temp = SetLocation(250);
            Array.Copy(temp, 0, bCommand, iLength, temp.Length);
            iLength += temp.Length;

            temp = GetText(middle);
            Array.Copy(temp, 0, bCommand, iLength, temp.Length);
            iLength += temp.Length;

            //右边
            int offset = GetOffset(right);
            temp = SetLocation(offset);
            Array.Copy(temp, 0, bCommand, iLength, temp.Length);
            iLength += temp.Length;

            temp = GetText(right);
            Array.Copy(temp, 0, bCommand, iLength, temp.Length);
            iLength += temp.Length;

            var returnStr = new byte[iLength];
            Array.Copy(bCommand, 0, returnStr, 0, returnStr.Length);
            return returnStr;
        }

        //单列文本打印位置设置
        public byte[] SetLocation(int offset)
        {
            // ESC $ nL nH sets the absolute position nL + 256 × nH, so e.g. 300 gives 44 + 256 × 1
            // = 300.
            byte[] bLoc = new byte[] { 27, 36, (byte)(offset % 256), (byte)(offset / 256) };
            return bLoc;
        }

        /// <summary>
        /// The result is negative when the estimated string width exceeds the paper width.
        /// </summary>
        public int GetOffset(string str)
        {
            return _widthPixel - GetStringPixLength(str);
        }

        private int GetStringPixLength(string str)
        {
            int pix = 0;
            // Each UTF-16 char is tested on its own, so "总计5" measures 24 + 24 + 12 = 60.
            for (int i = 0; i < str.Length; i++)
            {
                if (IsChinese(str.Substring(i, 1)))
                {
                    pix += 24;
                }
                else
                {
                    pix += 12;
                }
            }
            return pix;
        }

        /// <summary>
        /// 检测是否是中文
        /// </summary>
        /// <param name="input">输入的内容</param>
        /// <returns>True OR False</returns>
        public bool IsChinese(string input)
        {
            string regexStr = "[一-龻]";
            return System.Text.RegularExpressions.Regex.IsMatch(input, regexStr);
        }
        /// <summary>
        /// The weighted luminance sum is truncated to int; for example, (255, 0, 0) gives 76.245,
        /// which is returned as 76.
        /// </summary>
        private int RGB2Gray(int r, int g, int b)
        {
            int iGray = (int)(0.299 * r + 0.587 * g + 0.114 * b);
            return iGray;
        }
    }
}
