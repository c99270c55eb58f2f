/*
 * Holds the session state of one logged-in operator: identity, login branch, organisation, data
 * and price grants, lock and key information, and the display formats for dates, quantities,
 * prices, amounts and rates. Most properties are plain get/set over a private field whose
 * initializer supplies the default, so a fresh instance can be read before anything is assigned.
 * The format setters replace a blank value with a built-in pattern, Sale_id and Technician_no
 * never return null, and ArrLockUser builds a tab-split array from LockUserMessage on every read.
 * Nothing here validates codes or checks properties against each other.
 */
using System;
using System.Runtime.Serialization;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.PublicComponent;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    /// <summary>
    /// Backing fields are split, with most declared above the property region and the rest after
    /// it; C# runs every field initializer before any constructor body, so their position does not
    /// change the defaults.
    /// </summary>
    public class OperContext
    {
        private string _productName = Constants.ProductFullName;

        private string _sysVerNo = "7";

        /// <summary>
        /// 操作员编码
        /// </summary>
        private string _OperId = "";

        /// <summary>
        /// 操作员关键字
        /// </summary>
        private string _OperGuid = "";

        /// <summary>
        /// 操作员名称
        /// </summary>
        private string _OperName = "";

        /// <summary>
        /// 操作员可操作商品类别
        /// </summary>
        private string _RightItemClsNo = "";

        /// <summary>
        /// 上级门店
        /// </summary>
        private string _BranchUp = "";

        /// <summary>
        /// 操作员角色
        /// </summary>
        private string _cashierFlag = "";

        /// <summary>
        /// 操作员所属机构
        /// </summary>
        private string _StockNo = "";

        /// <summary>
        /// 操作员所属机构名称
        /// </summary>
        private string _StockName = "";

        /// <summary>
        /// 正向客户编码
        /// </summary>
        private string _TradeType = "0";

        /// <summary>
        /// 操作员登录的门店编码
        /// </summary>
        private string _LoginBranchNo = "";

        /// <summary>
        /// 操作员登录的门店名称
        /// </summary>
        private string _LoginBranchName = "";

        /// <summary>
        /// 门店编号++
        /// </summary>
        private string _BranchHeader = "";

        /// <summary>
        /// 加密密钥
        /// </summary>
        private string _CryptKeyValue = "<CRYPT_KEY>";

        /// <summary>
        /// 操作员电话
        /// </summary>
        private string _OperMobile = "";

        /// <summary>
        /// 考核区域编码
        /// </summary>
        private string _CBranchAearNo = "";

        /// <summary>
        /// 考核区域名称
        /// </summary>
        private string _CBranchAearName = "";

        /// <summary>
        /// 客户名
        /// </summary>
        private string _cusName = "";

        /// <summary>
        /// 客户地址
        /// </summary>
        private string _cusAddress = "";

        /// <summary>
        /// 操作员锁定关键字
        /// </summary>
        private string _lockUserMessage = "";

        /// <summary>
        /// 锁定动态密钥
        /// </summary>
        private string _lockKey = "";

        /// <summary>
        /// 动态密钥,用于交互数据加解密
        /// </summary>
        private string _dynamicKey = "";

        /// <summary>
        /// 服务IP
        /// </summary>
        private string _serverIP = "127.0.0.1";

        /// <summary>
        /// 本地MAC
        /// </summary>
        private string _localMac = "";


        /// <summary>
        /// 只能进VIP
        /// </summary>
        private string _IsVipOnly = "0";

        /// <summary>
        /// 锁定序列号
        /// </summary>
        private string _lockSerialNo = "";

        /// <summary>
        /// 日期格式化
        /// </summary>
        private string _dateFormat = "yyyy-MM-dd";

        /// <summary>
        /// 日期时间格式化
        /// </summary>
        private string _dateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// 数量格式化
        /// </summary>
        private string _numberFormat = "####0.00";

        /// <summary>
        /// 价格格式化
        /// </summary>
        private string _priceFormat = "####0.00";

        /// <summary>
        /// 金额格式化
        /// </summary>
        private string _amountFormat = "####0.00";

        /// <summary>
        /// 费率格式化
        /// </summary>
        private string _rateFormat = "####0.0000";

        /// <summary>
        /// 操作员模块权限,位编码
        /// </summary>
        private string _OperRight = "000000000000000000000000";

        /// <summary>
        /// 操作员要给客户的折扣,后续的交易在授权时,如有折扣,必须低于该折扣,才成功
        /// </summary>
        private decimal _RightDiscountRate = 1;

        /// <summary>
        /// 操作员改变价格权限
        /// </summary>
        private string _PriceRight = "000000";

        /// <summary>
        /// 操作员可操作类别
        /// </summary>
        private string _ItemClsDataGrant = "";

        /// <summary>
        /// 操作员可操作品牌
        /// </summary>
        private string _ItemBrandDataGrant = "";

        /// <summary>
        /// Starts empty like the other grant strings; LoginOperator has its own DataGrantType
        /// string, and nothing in this class copies between the two.
        /// </summary>
        private string _DataGrantType = "";
        
        #region 属性
        public string TradeVersion
        {
            get
            {
                // Reads _tradeVersion, which is declared after this region with String.Empty, so
                // an unset instance returns an empty string rather than null.
                return _tradeVersion;
            }
            set
            {
                _tradeVersion = value;
            }
        }

        /// <summary>
        /// 是否演示版本
        /// </summary>
        public bool IsDemo
        {
            get
            {
                // Backed by _IsDemo, declared further down with false.
                return _IsDemo;
            }
            set
            {
                _IsDemo = value;
            }
        }

        /// <summary>
        /// 是否没有加密锁设备
        /// </summary>
        public bool IsNoneDog { get; set; }

        /// <summary>
        /// stock_flag and IsNoneDog are auto-properties with no initializer, so both start false.
        /// </summary>
        public bool stock_flag { get; set; }

        /// <summary>
        /// 锁定使用信息
        /// </summary>
        public string LockUserMessage
        {
            get
            {
                // Returns whatever was stored, null included; ArrLockUser splits this same field,
                // so storing null here makes that getter throw.
                return _lockUserMessage;
            }
            set
            {
                _lockUserMessage = value;
            }
        }        

        /// <summary>
        /// 锁定KEY
        /// </summary>
        public string LockKey
        {
            get
            {
                return _lockKey;
            }
            set
            {
                _lockKey = value;
            }
        }

        /// <summary>
        /// 动态KEY
        /// </summary>
        public string DynamicKey
        {
            get
            {
                // Starts empty; this class only stores the key and does no encryption or
                // decryption with it.
                return _dynamicKey;
            }
            set
            {
                _dynamicKey = value;
            }
        }

        /// <summary>
        /// 锁定序列号
        /// </summary>
        public string LockSerialNo
        {
            get
            {
                return _lockSerialNo;
            }
            set
            {
                _lockSerialNo = value;
            }
        }

        /// <summary>
        /// 服务器IP
        /// </summary>
        public string ServerIP
        {
            get
            {
                // Starts as the loopback address until login code assigns the real server; no
                // format check is made.
                return _serverIP;
            }
            set
            {
                _serverIP = value;
            }
        }

        /// <summary>
        /// 是否启用mac验证
        /// </summary>
        public bool Approval_mac_flag
        {
            // The MAC-check switch is only stored; LocalMac sits beside it, and nothing in this
            // class compares the two.
            get { return _approval_mac_flag; }
            set { _approval_mac_flag = value; }
        }

        /// <summary>
        /// 本机mac
        /// </summary>
        public string LocalMac
        {
            get
            {
                return _localMac;
            }
            set
            {
                _localMac = value;
            }
        }

        /// <summary>
        /// 锁定用户信息
        /// </summary>
        public string[] ArrLockUser
        {
            get
            {
                // Splits on every tab each time it is read and returns a new array; there is no
                // setter. "A\tB\tC" gives three elements, two adjacent tabs give an empty element
                // between them, and the default empty string gives one empty element, not an empty
                // array. A null LockUserMessage makes Split throw NullReferenceException.
                return _lockUserMessage.Split('\t');
            }
        }

        /// <summary>
        /// 操作员关键字(唯一标示一个操作员)
        /// </summary>
        public string OperGuid
        {
            get
            {
                // Starts as an empty string, so an unset context has a blank but non-null key;
                // test for empty, not null, to detect it.
                return _OperGuid;
            }
            set
            {
                _OperGuid = value;
            }
        }

        /// <summary>
        /// 操作员编码
        /// </summary>
        public System.String OperId
        {
            get
            {
                return _OperId;
            }
            set
            {
                _OperId = value;
            }
        }

        /// <summary>
        /// 操作员名称
        /// </summary>
        public string OperName
        {
            get
            {
                return _OperName;
            }
            set
            {
                _OperName = value;
            }
        }

        /// <summary>
        /// 操作员电话
        /// </summary>
        public string OperMobile
        {
            get
            {
                return _OperMobile;
            }
            set
            {
                _OperMobile = value;
            }
        }

        /// <summary>
        /// 操作员有权限的类别
        /// </summary>
        public string RightItemClsNo
        {
            get
            {
                return _RightItemClsNo;
            }
            set
            {
                _RightItemClsNo = value;
            }
        }

        /// <summary>
        /// 操作员角色
        /// </summary>
        public string CashierFlag
        {
            get
            {
                return _cashierFlag;
            }
            set
            {
                _cashierFlag = value;
            }
        }

        /// <summary>
        /// 操作员是导购
        /// </summary>
        public Boolean Sale_flag
        {
            get
            {
                // Backed by _sale_flag, declared near the end of the class with false.
                return _sale_flag;
            }
            set
            {
                _sale_flag = value;
            }
        }

        /// <summary>
        /// 导购编码
        /// </summary>
        public string Sale_id
        {
            get
            {
                // The null-coalescing operator turns an unset or null _sale_id into "", so callers
                // always get a string, while the setter still stores null as given.
                return _sale_id?? "";
            }
            set
            {
                _sale_id  = value;
            }
        }

        /// <summary>
        /// 是否超级用户权限,具备全区域的权限,可以调整操作员的权限
        /// </summary>
        public bool SuperGrant_flag
        {
            get
            {
                // Reads super_grant_flag, which starts false; this class only stores the flag and
                // grants nothing from it.
                return super_grant_flag;
            }
            set
            {
                super_grant_flag = value;
            }
        }

        /// <summary>
        /// 操作员是否管理区域
        /// </summary>
        public bool IsAreaOper
        {
            get
            {
                // Backed by _IsAreaOper, declared after the property region with false.
                return _IsAreaOper;
            }
            set
            {
                _IsAreaOper = value;
            }
        }

        public string DataGrantType
        {
            get
            {
                return _DataGrantType;
            }
            set
            {
                _DataGrantType = value;
            }
        }

        /// <summary>
        /// 商品和门店之间关系有无明细
        /// </summary>
        public bool IsItemBatch
        {
            get
            {
                // Backed by _IsItemBatch, declared after the property region with false.
                return _IsItemBatch;
            }
            set
            {
                _IsItemBatch = value;
            }
        }

        /// <summary>
        /// 服务器的系统时间
        /// </summary>
        public string SysNewDate
        {
            get
            {
                // Kept as text, not a DateTime, and returned unchanged; _SysNewDate is also a
                // public field, so writes through the field and through this property reach the
                // same storage.
                return _SysNewDate;
            }
            set
            {
                _SysNewDate = value;
            }
        }

        public String LoginBranchNo
        {
            get
            {
                // Starts empty, unlike LoginOperator.BranchNo, which defaults to "0000"; nothing
                // here copies one into the other.
                return _LoginBranchNo;
            }
            set
            {
                _LoginBranchNo = value;
            }
        }

        /// <summary>
        /// 操作员登录的门店名称
        /// </summary>
        public string LoginBranchName
        {
            get
            {
                return _LoginBranchName;
            }
            set
            {
                _LoginBranchName = value;
            }
        }

        /// <summary>
        /// 门店编号++
        /// </summary>
        public string BranchHeader
        {
            get
            {
                return _BranchHeader;
            }
            set
            {
                _BranchHeader = value;
            }
        }

        /// <summary>
        /// 操作员是否管辖分销门店
        /// </summary>
        public bool IsBranchLeague
        {
            get
            {
                // Backed by _isBranchLeague, declared after the property region with false.
                return _isBranchLeague;
            }
            set
            {
                _isBranchLeague = value;
            }
        }


        public bool IsSupVisible
        {
            get
            {
                // Backed by _isSupVisible, declared near the end of the class with false.
                return _isSupVisible;
            }
            set
            {
                _isSupVisible = value;
            }
        }

        /// <summary>
        /// 上级门店
        /// </summary>
        public System.String BranchUp
        {
            get
            {
                return _BranchUp;
            }
            set
            {
                _BranchUp = value;
            }
        }

        /// <summary>
        /// 操作员所属机构
        /// </summary>
        public string StockNo
        {
            get
            {
                return _StockNo;
            }
            set
            {
                _StockNo = value;
            }
        }

        /// <summary>
        /// 操作员所属机构名称
        /// </summary>
        public string StockName
        {
            get
            {
                return _StockName;
            }
            set
            {
                _StockName = value;
            }
        }

        /// <summary>
        /// 正向客户编码
        /// </summary>
        public string TradeType
        {
            get
            {
                // Defaults to "0", the same default LoginOperator.TradeType uses.
                return _TradeType;
            }
            set
            {
                _TradeType = value;
            }
        }

        /// <summary>
        /// 只能进VIP,0非，1是，2摆单
        /// </summary>
        public string IsVipOnly
        {
            get
            {
                // Stored as text with default "0"; the setter accepts any string, so a value
                // outside the documented codes is kept as given.
                return _IsVipOnly;
            }
            set
            {
                _IsVipOnly = value;
            }
        }
        
        /// <summary>
        /// 客户名称
        /// </summary>
        public string Cus_Name
        {
            get
            {
                return _cusName;
            }
            set
            {
                _cusName = value;
            }
        }

        /// <summary>
        /// 客户地址
        /// </summary>
        public string Cus_Address
        {
            get
            {
                return _cusAddress;
            }
            set
            {
                _cusAddress = value;
            }
        }

        /// <summary>
        /// 日期格式化
        /// </summary>
        public string DateFormat
        {
            get
            {
                return _dateFormat;
            }
            set
            {
                _dateFormat = value;
                // The value is stored first and then checked: an empty or whitespace-only string
                // such as "  " is replaced by "yyyy-MM-dd", other text is kept untrimmed, and null
                // makes Trim throw NullReferenceException, leaving the field null.
                if (_dateFormat.Trim().Length == 0)
                {
                    _dateFormat = "yyyy-MM-dd";
                }
            }
        }

        /// <summary>
        /// 日期时间格式化
        /// </summary>
        public string DateTimeFormat
        {
            get
            {
                return _dateTimeFormat;
            }
            set
            {
                _dateTimeFormat = value;
                // Same fallback as DateFormat; HH is the 24-hour clock, so an afternoon time
                // prints as 15:30:00, not 03:30:00.
                if (_dateTimeFormat.Trim().Length == 0)
                {
                    _dateTimeFormat = "yyyy-MM-dd HH:mm:ss";
                }
            }
        }

        /// <summary>
        /// 数量格式化
        /// </summary>
        public string NumberFormat
        {
            get
            {
                return _numberFormat;
            }
            set
            {
                _numberFormat = value;
                // In .NET custom numeric formats, 0 always prints a digit and # prints one only
                // when it is significant, so "####0.00" gives "1234.50" for 1234.5 and "0.50" for
                // 0.5, with no group separators.
                if (_numberFormat.Trim().Length == 0)
                {
                    _numberFormat = "####0.00";
                }
            }
        }

        /// <summary>
        /// 费率格式
        /// </summary>
        public string RateFormat
        {
            get
            {
                return _rateFormat;
            }
            set
            {
                _rateFormat = value;
                // A blank value falls back to "#,###,###,##0.0000", not to the initial
                // "####0.0000"; the fallback adds group separators, so under a culture that uses
                // commas, 1234567.8 prints as "1,234,567.8000" rather than "1234567.8000".
                if (_rateFormat.Trim().Length == 0)
                {
                    _rateFormat = "#,###,###,##0.0000";
                }
            }
        }
        
        /// <summary>
        /// 价格格式化
        /// </summary>
        public string PriceFormat
        {
            get
            {
                return _priceFormat;
            }
            set
            {
                _priceFormat = value;
                // Same pattern and fallback as NumberFormat, with rounding to two places, so 9.999
                // prints as "10.00".
                if (_priceFormat.Trim().Length == 0)
                {
                    _priceFormat = "####0.00";
                }
            }
        }

        /// <summary>
        /// 金额格式化
        /// </summary>
        public string AmountFormat
        {
            get
            {
                return _amountFormat;
            }
            set
            {
                _amountFormat = value;
                // Held in its own field, separate from PriceFormat, so setting one does not change
                // the other.
                if (_amountFormat.Trim().Length == 0)
                {
                    _amountFormat = "####0.00";
                }
            }
        }

        /// <summary>
        /// 操作员模块权限,位编码
        /// </summary>
        public string OperRight
        {
            get
            {
                // Returned as stored, with no check on its length or on whether each character is
                // 0 or 1, so code that indexes into it has to guard the length itself.
                return _OperRight;
            }
            set
            {
                _OperRight = value;
            }
        }

        /// <summary>
        /// 操作员要给客户的折扣,后续的交易在授权时,如有折扣,必须低于该折扣,才成功
        /// </summary>
        public System.Decimal RightDiscountRate
        {
            get
            {
                // Starts at 1; any decimal, whether negative or above 1, is stored without a
                // check.
                return _RightDiscountRate;
            }
            set
            {
                _RightDiscountRate = value;
            }
        }

        /// <summary>
        /// 操作员改变价格权限
        /// </summary>
        public string PriceRight
        {
            get
            {
                // Like OperRight, a character string returned as stored, with no check on length
                // or content.
                return _PriceRight;
            }
            set
            {
                _PriceRight = value;
            }
        }

        /// <summary>
        /// 操作员所属地区编码
        /// </summary>
        public System.String CBranchAearNo
        {
            get
            {
                return _CBranchAearNo;
            }
            set
            {
                _CBranchAearNo = value;
            }
        }

        /// <summary>
        /// 操作员所属地区名称
        /// </summary>
        public System.String CBranchAearName
        {
            get
            {
                return _CBranchAearName;
            }
            set
            {
                _CBranchAearName = value;
            }
        }

        /// <summary>
        /// 操作员可操作类别
        /// </summary>
        public string ItemClsDataGrant
        {
            get
            {
                return _ItemClsDataGrant;
            }
            set
            {
                _ItemClsDataGrant = value;
            }
        }

        /// <summary>
        /// 操作员可操作品牌
        /// </summary>
        public string ItemBrandDataGrant
        {
            get
            {
                return _ItemBrandDataGrant;
            }
            set
            {
                _ItemBrandDataGrant = value;
            }
        }

        public string Decision_Flag
        {
            get
            {
                // Reads _isDecision_Flag, which is a string despite the name and starts empty.
                return _isDecision_Flag;
            }
            set
            {
                _isDecision_Flag = value;
            }
        }

        /// <summary>
        /// 连接数据库类型,Db2:连接IBMDB2,MSSqlServer:连接SQLServer,Oracle:连接Oralce,MySql:连接MySql
        /// </summary>
        public string ConType
        {
            get
            {
                // Starts as an empty string, which matches none of the listed database names,
                // until it is assigned.
                return _ConType;
            }
            set
            {
                _ConType = value;
            }
        }
        #endregion

        /// <summary>
        /// These fields sit after the property region, but their initializers still run before any
        /// constructor body, so the properties above read these defaults on a fresh instance.
        /// </summary>
        private string _tradeVersion = String.Empty;//流程类型
        private bool _IsDemo = false;
        private bool _isBranchLeague = false;
        private bool _IsAreaOper = false;
        private string _isDecision_Flag = String.Empty;
        /// <summary>
        /// 服务器的系统时间
        /// </summary>
        public string _SysNewDate = String.Empty;
        /// <summary>
        /// Public, like _SysNewDate, so code can write the field directly instead of going through
        /// ConType; both paths share one value.
        /// </summary>
        public string _ConType = String.Empty;
        private bool _approval_mac_flag = false;
        /// <summary>
        /// The auto-properties that follow have no initializers: ScanCode and OpenState start null,
        /// unlike the string fields above that start empty, and WxLogin and AppLogin start false,
        /// with nothing making those two exclusive.
        /// </summary>
        private bool _IsItemBatch = false;

        /// <summary>
        /// 扫描枪编码模式
        /// </summary>
        public string ScanCode { get; set; }

        /// <summary>
        /// 门店开业状态
        /// </summary>
        public string OpenState { get; set; }

        /// <summary>
        /// 是否微信用户登录
        /// </summary>
        public bool WxLogin { get; set; }

        /// <summary>
        /// 是否APP用户登录
        /// </summary>
        public bool AppLogin { get; set; }

        private bool _isSupVisible = false;

        /// <summary>
        /// Starts empty and is exposed unchanged by the lower-case mobile_grant property.
        /// </summary>
        private string _mobile_grant = string.Empty;
        public string mobile_grant
        {
            get
            {
                return _mobile_grant;
            }
            set
            {
                _mobile_grant = value;
            }
        }
        /// <summary>
        /// 操作员是导购
        /// </summary>
        private Boolean _sale_flag = false;

        /// <summary>
        /// 导购编码
        /// </summary>
        private string _sale_id;

        /// <summary>
        /// 是否超级用户权限,具备全区域的权限,可以调整操作员的权限
        /// </summary>
        private bool super_grant_flag = false;

        /// <summary>
        /// 是否美容师
        /// </summary>
        private bool _technician_flag=false;
        public bool Technician_flag
        {
            get
            {
                // Backed by _technician_flag, which starts false.
                return _technician_flag;
            }
            set
            {
                _technician_flag = value;
            }
        }

        /// <summary>
        /// 美容师工号
        /// </summary>
        private string _technician_no;
        public string Technician_no
        {
            get
            {
                // Like Sale_id, turns a null _technician_no, its initial value, into "", while the
                // setter stores null unchanged.
                return _technician_no??"";
            }
            set
            {
                _technician_no = value;
            }
        }

    }
}
