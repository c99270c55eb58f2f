/*
 * Declares native entry points for talking to electronic scales and for reading and writing INI
 * files. Static extern methods bind to functions in IssPos.dll, ePos.dll, ePosnew.dll and
 * kernel32, and ePosCommand names numbered command codes. Because no CharSet is given, strings
 * marshal as ANSI, and kernel32 resolves the A variants of the profile functions.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace GarriVio
{
    /// <summary>
    /// Holds only static extern declarations, so callers use the class name and never need an
    /// instance.
    /// </summary>
    public class Win32Uility
    {
        #region SX-3500
        //SX3500检测函数
        //out:  1 出错, 2 SX3500  3 95L
        [DllImport("IssPos.dll", EntryPoint = "checkSX3500")]
        public static extern int checkSX3500(int ll_port, int ll_baud);

        //设置波特率
        [DllImport("ePos.dll", EntryPoint = "SetBaud")]
        public static extern int SetBaud(int nPort, int nBAud);

        //与SX3500电子秤通讯
        [DllImport("ePos.dll", EntryPoint = "EcrComm")]
        public static extern int EcrComm(int iEcrNo, string strCommand, string strEcrType, int iSD, int iShopNo);

        /// <summary>
        /// Both DLLs export SetBaud, EcrComm and CloseCom under the same names, so EntryPoint
        /// selects the export while the C# name tells the two apart.
        /// </summary>
        [DllImport("ePos.dll", EntryPoint = "CloseCom")]
        public static extern int CloseCom();
        #endregion

        #region EP2300
        //设置波特率
        [DllImport("ePosnew.dll", EntryPoint = "SetBaud")]
        public static extern int SetBaud3700(int nPort, int nBAud);

        //与电子秤通讯
        [DllImport("ePosnew.dll", EntryPoint = "EcrComm")]
        public static extern int EcrComm3700(int iEcrNo, string strCommand, string strEcrType, int iSD, int iShopNo);

        /// <summary>
        /// Needs the 3700 suffix because a parameterless CloseCom is already declared above, and C#
        /// cannot overload by DLL alone.
        /// </summary>
        [DllImport("ePosnew.dll", EntryPoint = "CloseCom")]
        public static extern int CloseCom3700();

        /// <summary>
        /// Only R_PDIN is set explicitly, so the rest count up from it: W_PDIN is 1 and R_MACHINFO
        /// is 6.
        /// </summary>
        public enum ePosCommand
        {
            R_PDIN = 0, //读入信息
            W_PDIN,		//写入信息
            R_PDOUT,	//读出信息
            W_PDOUT,	//写出信息
            R_PSTORE,   //读入门店信息 
            W_PDSTORE,	//写入门店信息
            /// <summary>
            /// Gets the value 6 by implicit increment, so inserting a member above it shifts this
            /// code.
            /// </summary>
            R_MACHINFO,
        }
        #endregion
        /// <summary>
        /// 将指定值写入监制名下的指定索引上
        /// 可以将 Windows 初始化文件中的指定节中某项值换成新值 
        /// </summary>
        /// <param name="section">节点名称</param>
        /// <param name="key">键</param>
        /// <param name="val">值</param>
        /// <param name="filePath">INI文件的完全限定名。</param>
        /// <returns></returns>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        public static extern long WritePrivateProfileString(string section, string key,
            string val, string filePath);

        /// <summary>
        /// 返回具有指定的名称的条目设置为一个字符串
        /// 可以在指定的初始化文件的节中找到的字符串。如果未找到该键名，则复制默认的字符串。
        /// </summary>
        /// <param name="section">节点名称</param>
        /// <param name="key">键</param>
        /// <param name="def">如果索引不存在，返回该默认值</param>
        /// <param name="retVal">指定装载信息的缓冲区</param>
        /// <param name="size">指定装载信息的缓冲区大小</param>
        /// <param name="filePath">INI文件的完全限定名。</param>
        /// <returns>返回值为复制到 lpReturnedString 缓冲区中的字节数，其中不包括那些 NULL 中止字符。</returns>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        public static extern long GetPrivateProfileString(string section, string key,
            string def, StringBuilder retVal, int size, string filePath);


    }

    




}
