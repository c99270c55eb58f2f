/*
 * Keeps process-wide POS settings, licence-lock details, payment parameters and server clients in
 * static members that any code in the program reads and writes directly. Most members are plain
 * get/set pairs over private static fields with no validation, so whatever a caller last assigned
 * is what every later reader sees. Two members hold behaviour: ApiService builds its client once,
 * on first read, from ServerBll's URL and PosId, and DefDateTime switches between a stored time
 * and the live clock depending on OpenDefDateTime. PosId and the server URL therefore need to be
 * set before ApiService is first read.
 */
using System;

using PubPosFileUpdate.lib;
using PubPosFileUpdate.BLL;
using JalviNo.eShop.Pos.ApiServiceClient;

namespace PubPosFileUpdate
{
    /// <summary>
    /// 全局配置类
    /// <para>2014-03-05</para>
    /// </summary>
    public static class RetailGlobal
    {
        /// <summary>
        /// 软件代码
        /// </summary>
        private static string _productCode;
        /// <summary>
        /// Starts as null until a caller assigns it; like every field here without an initializer,
        /// a read before any assignment gives null (or false for the bools).
        /// </summary>
        public static string ProductCode
        {
            get { return _productCode; }
            set { _productCode = value; }
        }

        /// <summary>
        /// 软件简称(解锁用)
        /// </summary>
        private static string _productShortName;
        public static string ProductShortName
        {
            get { return _productShortName; }
            set { _productShortName = value; }
        }

        /// <summary>
        /// POS终端初始化文件
        /// </summary>
        private static string _initFile;
        public static string InitFile
        {
            get { return _initFile; }
            set { _initFile = value; }
        }

        /// <summary>
        /// POS初始化文件
        /// </summary>
        private static string _baSetting;
        public static string BaSetting
        {
            get { return _baSetting; }
            set { _baSetting = value; }
        }

        /// <summary>
        /// POS终端系统文件
        /// </summary>
        private static string _sysFile;
        public static string SysFile
        {
            get { return _sysFile; }
            set { _sysFile = value; }
        }
     
        /// <summary>
        /// 软件标题栏显示
        /// </summary>
        private static string _appTitle;
        public static string AppTitle
        {
            set { _appTitle = value; }
            get { return _appTitle; }
        }

        /// <summary>
        /// 软件名称
        /// </summary>
        private static string _appName;
        public static string AppName
        {
            set { _appName = value; }
            get { return _appName; }
        }

        /// <summary>
        /// pos版本
        /// </summary>
        private static string _version;
        /// <summary>
        /// Version, TradeVersions, TradeName and InternalVersion are independent strings; nothing
        /// in this class keeps them consistent with one another.
        /// </summary>
        public static string Version
        {
            set { _version = value; }
            get { return _version; }
        }

        /// <summary>
        /// 版本及版本名称
        /// </summary>
        private static string _TradeVersions;
        public static string TradeVersions
        {
            set { _TradeVersions = value; }
            get { return _TradeVersions; }
        }

        /// <summary>
        /// 版本类型名称
        /// </summary>
        private static string _TradeName;
        public static string TradeName
        {
            set { _TradeName = value; }
            get { return _TradeName; }
        }
        /// <summary>
        /// 内部版本号
        /// </summary>
        private static string _internalVersion;
        public static string InternalVersion
        {
            set { _internalVersion = value; }
            get { return _internalVersion; }
        }
        /// <summary>
        /// 是否为演示版本
        /// </summary>
        private static bool _isDemo;
        /// <summary>
        /// Defaults to false, and nothing in this class links it to MaxSaleGoodsQtyInDemo, so any
        /// demo limit has to be applied by the caller.
        /// </summary>
        public static bool IsDemo
        {
            set { _isDemo = value; }
            get { return _isDemo; }
        }

        /// <summary>
        /// wcf服务IP地址(支付)
        /// </summary>
        private static string _ipAddress;
        /// <summary>
        /// Reads and writes the _ipAddress field, so HttpAddress and that field are the same value
        /// under two names.
        /// </summary>
        public static string HttpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        /// <summary>
        /// pos终端mac地址
        /// </summary>
        private static string _localMac;
        public static string LocalMac
        {
            set { _localMac = value; }
            get { return _localMac; }
        }      

        /// <summary>
        /// 锁序列号
        /// <para>2014-03-24</para>
        /// </summary>
        private static string _lockNo = string.Empty;
        /// <summary>
        /// LockNo, ControlIdentification, LockCustomer and SerialNo start as empty strings rather
        /// than null, so callers can compare or concatenate them before any lock data is loaded
        /// without a null check.
        /// </summary>
        public static string LockNo
        {
            get { return _lockNo; }
            set { _lockNo = value; }
        }

        /// <summary>
        /// 锁主控识别号(后项为锁代号)
        /// <para>2014-03-24</para>
        /// </summary>
        private static string _controlIdentification = string.Empty;
        public static string ControlIdentification
        {
            get { return _controlIdentification; }
            set { _controlIdentification = value; }
        }

        /// <summary>
        /// 锁单位
        /// <para>2014-03-24</para>
        /// </summary>
        private static string _lockCustomer = string.Empty;
        public static string LockCustomer
        {
            get { return _lockCustomer; }
            set { _lockCustomer = value; }
        }

        /// <summary>
        /// 注册数量
        /// <para>2014-03-24</para>
        /// </summary>
        private static string _regNum = "0";
        /// <summary>
        /// Kept as a string that starts as "0", so numeric use needs parsing by the caller, and a
        /// value that was never set parses to zero.
        /// </summary>
        public static string RegNum
        {
            get { return _regNum; }
            set { _regNum = value; }
        }

        /// <summary>
        /// 产品序列号
        /// <para>2014-03-24</para>
        /// </summary>
        private static string _serialNo = string.Empty;
        public static string SerialNo
        {
            get { return _serialNo; }
            set { _serialNo = value; }
        }
        
        /// <summary>
        /// 本地IP地址
        /// </summary>
        private static string _ipAddressLocal;
        public static string LocalIpAddress
        {
            get { return _ipAddressLocal; }
            set { _ipAddressLocal = value; }
        }

        /// <summary>
        /// 是否为分店
        /// </summary>
        private static bool _isBranch;
        public static bool IsBranch
        {
            get { return _isBranch; }
            set { _isBranch = value; }
        }

        /// <summary>
        /// POS终端内码
        /// </summary>
        private static string _posId = string.Empty;
        /// <summary>
        /// Starts empty and is captured into ApiService when that client is first built, so a PosId
        /// assigned after that first read never reaches the cached client.
        /// </summary>
        public static string PosId
        {
            get { return _posId; }
            set { _posId = value; }
        }

        /// <summary>
        /// 电子小票链接网址
        /// </summary>
        private static string _webPosServicePath = string.Empty;
        /// <summary>
        /// Both web service paths start as empty strings and are stored exactly as assigned.
        /// </summary>
        public static string WebPosServicePath
        {
            get { return _webPosServicePath; }
            set { _webPosServicePath = value; }
        }

        /// <summary>
        /// 下载服务器链接网址
        /// </summary>
        private static string _webDownloadServicePath = string.Empty;
        public static string WebDownloadServicePath
        {
            get { return _webDownloadServicePath; }
            set { _webDownloadServicePath = value; }
        }

        /// <summary>
        /// 下载服务器IP
        /// </summary>
        private static string _WCFIP = "";
        public static string WCFIP
        {
            get { return _WCFIP; }
            set { _WCFIP = value; }
        }

        /// <summary>
        /// POS机特征码
        /// </summary>
        private static string _UserPID = string.Empty;
        public static string UserPID
        {
            get { return _UserPID; }
            set { _UserPID = value; }
        }
        /// <summary>
        /// 特征码转换MD5KEY
        /// </summary>
        private static string _MD5Key = string.Empty;
        public static string MD5Key
        {
            get { return _MD5Key; }
            set { _MD5Key = value; }
        }

        /// <summary>
        /// 微信AppID
        /// </summary>
        private static string _WAppID = "";
        /// <summary>
        /// The WeChat payment fields all start as empty strings; nothing here checks that they are
        /// filled before they are used.
        /// </summary>
        public static string WAppID
        {
            get { return _WAppID; }
            set { _WAppID = value; }
        }

        /// <summary>
        /// 微信MchID
        /// </summary>
        private static string _WMchID = "";
        public static string WMchID
        {
            get { return _WMchID; }
            set { _WMchID = value; }
        }

        /// <summary>
        /// 微信SubMchID
        /// </summary>
        private static string _WSubMchID = "";
        public static string WSubMchID
        {
            get { return _WSubMchID; }
            set { _WSubMchID = value; }
        }

        /// <summary>
        /// 微信API密钥
        /// </summary>
        private static string _WAPIKey = "";
        public static string WAPIKey
        {
            get { return _WAPIKey; }
            set { _WAPIKey = value; }
        }

        /// <summary>
        /// 微信服务器IP
        /// </summary>
        private static string _WServerIP = "";
        public static string WServerIP
        {
            get { return _WServerIP; }
            set { _WServerIP = value; }
        }
        //是否有连接网络
        public static bool IsConnectonServer { get; set; }
        //是否有连接tot服务器
        public static bool IsTOTConnectonServer { get; set; }

         /// <summary>
        /// 是否为特例版本
        /// </summary>
        private static bool _IsSaleSpec = false;
        public static bool IsSaleSpec
        {
            set { _IsSaleSpec = value; }
            get { return _IsSaleSpec; }
        }

        //演示版本最大销售数量
        private static int _maxSaleGoodsQtyInDemo = 5;//默认5
        /// <summary>
        /// Defaults to 5; the setter accepts any int, including zero or negative values, with no
        /// range check here.
        /// </summary>
        public static int MaxSaleGoodsQtyInDemo
	    {
		    get { return _maxSaleGoodsQtyInDemo;}
		    set { _maxSaleGoodsQtyInDemo = value;}
	    }
        /// <summary>
        /// 总部接口数据
        /// </summary>
        private static WebApiBLL _serverbll = new WebApiBLL();
        /// <summary>
        /// Created once when the class is first initialized and exposed without a setter, so every
        /// caller shares the same WebApiBLL instance, although members such as ServerUrl can still
        /// be changed through it.
        /// </summary>
        public static WebApiBLL ServerBll
        {
            get { return _serverbll; }
        }

        /// <summary>
        /// Public so other code can replace or clear the cached client; assigning null makes the
        /// next ApiService read build a new one from the then-current ServerUrl and PosId.
        /// </summary>
        public static ApiService _ApiService;
        public static ApiService ApiService
        {
            get
            {
                ServerBll.ServerUrl = ServerBll.ServerUrl;
                // Builds the client only when none is cached, passing the server URL, PosId and
                // Global.WriteLog; every later read returns that same instance, so if PosId is
                // empty at the first read, the client keeps the empty value even after PosId is
                // set.
                _ApiService = _ApiService == null ? new ApiService(ServerBll.ServerUrl, PosId, Global.WriteLog) : _ApiService;
                return _ApiService;
            }
        }

        /// <summary>
        /// 门店编号
        /// </summary>
        private static string _branchNo = "00";//POS终端所对应的门店编号
        /// <summary>
        /// Defaults to "00" rather than empty, so a terminal that never assigns a branch still
        /// reports that code.
        /// </summary>
        public static string BranchNo
        {
            get { return _branchNo; }
            set { _branchNo = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        private static string _errMsg;
        /// <summary>
        /// Holds whatever the last writer stored; nothing here clears it, so a stale message stays
        /// until it is overwritten.
        /// </summary>
        public static string ErrMsg
        {
            get { return _errMsg; }
            set { _errMsg = value; }
        }

        /// <summary>
        /// 系统日期时间(为了支持可人机交互修改)
        /// </summary>
        private static DateTime _defDateTime = DateTime.Now;
        /// <summary>
        /// Returns the stored time only while OpenDefDateTime is true; otherwise every read gives
        /// the live clock.
        /// </summary>
        public static DateTime DefDateTime
        {
            get
            {
                // The stored value does not advance: with the flag on, two reads a minute apart
                // return the same time, and if DefDateTime was never set, reads give the moment
                // the class was first initialized, since _defDateTime starts as DateTime.Now.
                if (OpenDefDateTime) return _defDateTime;
                return DateTime.Now;
            }
            // Always stores the value, even while OpenDefDateTime is false, so it takes effect as
            // soon as the flag is switched on.
            set { _defDateTime = value; }
        }

        /// <summary>
        /// 是否已经打开可由用户控制的系统时间
        /// </summary>
        private static bool _openDefDateTime = false;
        public static bool OpenDefDateTime
        {
            get { return _openDefDateTime; }
            set { _openDefDateTime = value; }
        }
        //覆盖数据不连接服务器
        public static bool NoConnecton
        {
            // Auto-property that defaults to false; nothing in this class reads it.
            get;
            set;
        }
    }
}
