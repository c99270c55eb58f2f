/*
 * Process-wide settings held in static properties, so every form and layer reads and writes the
 * same values without passing them around. Most are plain get/set wrappers. Their values start as
 * null, empty or the defaults shown until some caller sets them. AppVersion selects the branch
 * filtering rules in BranchBll. SXpdNum is the exception: its getter rereads an ini file every
 * time it is read. The two path fields at the end are fixed when the type initializes, from the
 * executable's startup folder.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace GarriVio.Com
{
    public class GlobalVar
    {
        
        private static string _Version = "V1.1 ";
        public static string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        private static string _Build = "2012.5.14";
        public static string Build
        {
            get { return _Build; }
            set { _Build = value; }
        }

        private static string _AppTitle = "思迅彩屏盘点机数据转换服务";
        public static string AppTitle
        {
            get { return _AppTitle; }
            set { _AppTitle = value; }
        }

        private static string _AppName = "eshop4";
        public static string AppName
        {
            get { return _AppName; }
            set { _AppName = value; }
        }

        /// <summary>
        /// ProductID is passed to the database helper when Gfunc.isDbCon connects.
        /// </summary>
        private static string _ProductID = "evmetor.net.syvovan";
        /// <summary>
        /// 加密产品标识
        /// </summary>
        public static string ProductID
        {
            get { return _ProductID; }
            set { _ProductID = value; }
        }

        /// <summary>
        /// Must be set before BranchBll filters branches, because its methods call Equals on this
        /// value, which starts as null.
        /// </summary>
        private static string _appVersion;
        /// <summary>
        /// 应用版本
        /// </summary>
        public static string AppVersion
        {
            get { return _appVersion; }
            set { _appVersion = value; }
        }

        /// <summary>
        /// 获取IC卡软件系统参数GetPDType
        /// </summary>
        private static string _PDType;
        /// <summary>
        /// PDType, MOType, StoreDown and PriceDown have no initializer, so they read as null until
        /// assigned.
        /// </summary>
        public static string PDType
        {
            get { return _PDType; }
            set { _PDType = value; }
        }

        /// <summary>
        /// 获取IC卡软件系统参数 GetMOType
        /// </summary>
        private static string _MOType;
        public static string MOType
        {
            get { return _MOType; }
            set { _MOType = value; }
        }

        /// <summary>
        /// 获取IC卡软件系统参数 GetStoreDown
        /// </summary>
        private static string _StoreDown;
        public static string StoreDown
        {
            get { return _StoreDown; }
            set { _StoreDown = value; }
        }

        /// <summary>
        /// 获取IC卡软件系统参数 GetPriceDown
        /// </summary>
        private static string _PriceDown;
        public static string PriceDown
        {
            get { return _PriceDown; }
            set { _PriceDown = value; }
        }

        private static string _serverIp;
        public static string ServerIp
        {
            get { return _serverIp; }
            set { _serverIp = value; }
        }

        private static string _serverPort;
        public static string ServerPort
        {
            get { return _serverPort; }
            set { _serverPort = value; }
        }

        private static string _serverUser;
        public static string ServerUser
        {
            get { return _serverUser; }
            set { _serverUser = value; }
        }

        private static string _serverPassWord;
        public static string ServerPassWord
        {
            get { return _serverPassWord; }
            set { _serverPassWord = value; }
        }

        private static string _Db;
        public static string Db
        {
            get { return _Db; }
            set { _Db = value; }
        }

        private static bool _isBranch;
        /// <summary>
        /// 是否为分机
        /// </summary>
        public static bool IsBranch
        {
            // IsBranch and the branch fields below are independent statics, and nothing in this
            // class keeps them consistent with each other.
            get { return GlobalVar._isBranch; }
            set { GlobalVar._isBranch = value; }
        }

        /// <summary>
        /// 机构性质
        /// </summary>
        private static string _branchType;
        public static string BranchType
        {
            get { return GlobalVar._branchType; }
            set { GlobalVar._branchType = value; }
        }

        /// <summary>
        /// 分机机构号
        /// </summary>
        private static string _branchNo;
        public static string BranchNo
        {
            get { return GlobalVar._branchNo; }
            set { GlobalVar._branchNo = value; }
        }

        /// <summary>
        /// 仓库编码
        /// </summary>
        private static string _stock_no;
        public static string Stock_no
        {
            get { return _stock_no; }
            set { _stock_no = value; }
        }

        /// <summary>
        /// 剪断线配置长度
        /// </summary>
        private static int _cutNum;
        public static int CutNum
        {
            get { return GlobalVar._cutNum; }
            set { GlobalVar._cutNum = value; }
        }

        /// <summary>
        /// 盘点机类型
        /// </summary>
        private static string _sxpdType;
        public static string SXpdType
        {
            get { return GlobalVar._sxpdType; }
            set { GlobalVar._sxpdType = value; }
        }

        /// <summary>
        /// 盘点机通讯口
        /// </summary>
        private static string _sxpdCOM;
        public static string SXpdCOM
        {
            get { return GlobalVar._sxpdCOM; }
            set { GlobalVar._sxpdCOM = value; }
        }

        /// <summary>
        /// 盘点机波特率
        /// </summary>
        private static string _sxpdBT;
        public static string SXpdBT
        {
            get { return GlobalVar._sxpdBT; }
            set { GlobalVar._sxpdBT = value; }
        }

        /// <summary>
        /// 盘点机流水号
        /// </summary>
        private static string _sxpdNum;
        public static string SXpdNum
        {
            get
            {
                // The ini file is looked up in the current working directory, which can differ
                // from the Application.StartupPath used by the path fields below.
                string PDJptr = System.IO.Directory.GetCurrentDirectory()
                   + "\\inventorymachin.ini";
                // When the file is missing, the last value read or set is returned, which is null
                // if neither has happened yet.
                if (File.Exists(PDJptr))
                {
                    StringBuilder value = new StringBuilder(255);
                    // Reads key pdjxlh from section flag, falling back to "V3" when the key is
                    // absent, and caches the text in _sxpdNum.
                    Win32Uility.GetPrivateProfileString("flag", "pdjxlh", "V3", value, 1024, PDJptr);
                    _sxpdNum = value.ToString();
                }
                return _sxpdNum;

            }
            // A value set here is overwritten on the next read whenever the ini file exists.
            set { _sxpdNum = value; }
        }

        /// <summary>
        /// 允许使用明码
        /// </summary>
        private static string _AllowSubNo;
        public static string AllowSubNo
        {
            get { return GlobalVar._AllowSubNo; }
            set { GlobalVar._AllowSubNo = value; }
        }

        /// <summary>
        /// 当前登录机构号
        /// </summary>
        private static string _loginBranhNo = "";
        public static string LoginBranhNo
        {
            get { return GlobalVar._loginBranhNo; }
            set { GlobalVar._loginBranhNo = value; }
        }

        private static string _operId;
        public static string OperId
        {
            get { return _operId; }
            set { _operId = value; }
        }

        private static string _operName;
        public static string OperName
        {
            get { return _operName; }
            set { _operName = value; }
        }

        #region 新天地批发标志
        /// <summary>
        /// 新天地批发标志
        /// </summary>
        private static bool isArea = false;

        /// <summary>
        /// 新天地批发标志
        /// </summary>
        public static bool IsArea
        {
            get { return GlobalVar.isArea; }
            set { GlobalVar.isArea = value; }
        }
        #endregion

        /// <summary>
        /// 增加PddRowB403 价格权限值
        /// </summary>
        private static string _PriceGrant = "000000";

        /// <summary>
        /// 价格权限值
        /// </summary>
        public static string PriceGrant
        {
            get { return _PriceGrant; }
            set { _PriceGrant = value; }
        }

        /// <summary>
        /// 盘点机数据目录
        /// </summary>
        public static string pathPriceCollect = Application.StartupPath + "\\TXT";
        /// <summary>
        /// 日志目录
        /// </summary>
        public static string pathLog = Application.StartupPath + "\\log";
    }
}
