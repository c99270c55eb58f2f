/*
 * Holds one operator's login state: identity, branch and stock details, permission strings,
 * display formats and login-channel flags. GlobalContext keeps an instance in session state,
 * copies many of its fields into the SessionVar cookie, and builds a fresh instance from that
 * cookie when the session is empty. The constructor gives almost every string field a non-null
 * default, and GlobalContext relies on this when it calls Trim and ToString on fields while
 * writing the cookie. Most members are plain get/set wrappers; a few getters turn null into "",
 * and the format setters turn blank input into a default.
 */
using System;

namespace JalviNo.CalteNo.PublicComponent
{
    /// <summary>
    /// Lets the object be kept in session modes that serialize state. Serialization copies private
    /// fields, so values without setters, such as AppCode and YunVersion, survive a round trip.
    /// </summary>
    [Serializable]
    public class GlobalVar
    {

        /// <summary>
        /// These defaults are also what a rebuilt instance in GlobalContext.Gvar keeps for every
        /// field the cookie does not carry.
        /// </summary>
        public GlobalVar()
        {
            _productName = Constants.ProductFullName;
            _productShortName = Constants.ProductSubShortName;
            _sysVerNo = "7";

            _OperId = "";
            _OperGuid = "";
            _OperName = "";
            _OperMobile = "";
            _RightItemClsNo = "";
            _BranchUp = "";
            _BranchHeader = "";
            _cashierFlag = "";
            _StockNo = "";
            _StockName = "";
            // TradeType starts as "0", the retail value according to its own comment.
            _TradeType = "0";
            _LoginBranchNo = "";
            _LoginBranchName = "";
            _CryptKeyValue = "CRYPTKEY";
            _TryStockNo = "";
            _TryStockName = "";
            _CBranchAearNo = "";
            _CBranchAearName = "";
            _cusName = "";
            _cusAddress = "";
            _lockUserMessage = "";
            _lockKey = "00000000";
            _dynamicKey = "";
            _serverIP = "127.0.0.1";
            _localMac = "0";
            _IsVipOnly = "0";
            _lockSerialNo = "";
            _business_type = "0";
            _dateFormat = "yyyy-MM-dd";
            _dateTimeFormat = "yyyy-MM-dd HH:mm:ss";
            _numberFormat = "####0.00";
            _priceFormat = "####0.00";
            _amountFormat = "####0.00";
            _rateFormat = "####0.0000";
            _OperRight = "000000000000000000000000";
            // A rate of 1 is also what Gvar uses when the cookie carries no rate.
            _RightDiscountRate = 1;
            _PriceRight = "000000";
            _ItemClsDataGrant = "";
            _ItemBrandDataGrant = "";
            _DataGrantType = "";
            _MobileRight = "0000000";
            // new DateTime() is DateTime.MinValue, so SysNewDate starts as "0001-01-01", not
            // today's date.
            var MyDateTime = new DateTime();
            _SysNewDate = MyDateTime.ToString("yyyy-MM-dd");
            _ConType = string.Empty;
            _Decision_Flag = string.Empty;
            _BranchAddress = string.Empty;
            _BranchMan = string.Empty;
            _BranchTel = string.Empty;
            // _appCode and _yunVersion have no setters, so apart from deserialization these
            // constructor values are the only ones they ever hold.
            this._appCode = JalviNo.CalteNo.PublicComponent.Constants.APP_CODE;
            this._yunVersion = "1.1.1.1";
            _tradeVersion = string.Empty;
        }
        private string _productName;
        public string ProductName
        {
            get { return _productName; }
            set { _productName = value; }
        }
        private string _productShortName;
        /// <summary>
        /// Whatever is set here, GlobalContext.SetSession overwrites it with
        /// Constants.ProductSubShortName on every save.
        /// </summary>
        public string ProductShortName
        {
            get { return _productShortName; }
            set { _productShortName = value; }
        }
        private string _sysVerNo;
        public string SysVerNo
        {
            get { return _sysVerNo; }
            set { _sysVerNo = value; }
        }

        private string _CryptKeyValue;
        public string CryptKeyValue
        {
            get { return _CryptKeyValue; }
            set { _CryptKeyValue = value; }
        }
        private string _SysNewDate;
        public string SysNewDate
        {
            get { return _SysNewDate; }
            set { _SysNewDate = value; }
        }
        /// <summary>
        /// Auto-property, false by default; it round-trips through the cookie as "1" or "0".
        /// </summary>
        public bool IsNoneDog { get; set; }


        private string _appCode;
        /// <summary>
        /// 代码项目标识编号，说明代码是属于某一项目的，如"XMBABY"
        /// </summary>
        public string AppCode
        {
            get { return _appCode; }
        }
        private string _yunVersion;
        /// <summary>
        /// 运行版本号，标识客户连接上来进入的是真是的产品运行还是测试的运行环境
        /// </summary>
        public string YunVersion
        {
            get { return _yunVersion; }
        }
        private bool _IsDemo;
        /// <summary>
        /// 是否是演示版本
        /// </summary>
        public bool IsDemo
        {
            // Round-trips through the cookie as "1" or "0"; Gvar treats anything other than "1" as
            // false.
            get { return _IsDemo; }
            set { _IsDemo = value; }
        }

        private string _lockUserMessage;
        public string LockUserMessage
        {
            get { return _lockUserMessage; }
            set { _lockUserMessage = value; }
        }

        private string _lockKey;
        public string LockKey
        {
            get { return _lockKey; }
            set { _lockKey = value; }
        }

        private string _dynamicKey;
        public string DynamicKey
        {
            // SetCookie calls ToString on this value, so it must stay non-null; the constructor
            // starts it as "".
            get { return _dynamicKey; }
            set { _dynamicKey = value; }
        }
        private string _lockSerialNo;
        public string LockSerialNo
        {
            get { return _lockSerialNo; }
            set { _lockSerialNo = value; }
        }


        private string _serverIP;
        public string ServerIP
        {
            get { return _serverIP; }
            set { _serverIP = value; }
        }

        private string _localMac;
        public string LocalMac
        {
            get { return _localMac; }
            set { _localMac = value; }
        }


        /// <summary>
        /// Splits the stored message on tab characters each time it is read. For example, "a\tb"
        /// gives ["a", "b"], and "" gives one empty element. It throws if LockUserMessage was set
        /// to null.
        /// </summary>
        public string[] ArrLockUser
        {
            get { return _lockUserMessage.Split('\t'); }
        }

        private string _OperGuid;
        /// <summary>
        /// 当前操作员的标识
        /// </summary>
        public string OperGuid
        {
            get { return _OperGuid; }
            set { _OperGuid = value; }
        }

        private string _OperId;
        /// <summary>
        /// 操作员账号
        /// </summary>
        public string OperId
        {
            // GlobalContext builds the grant cache keys from this value and HaveLogIn compares
            // against it; after a rebuild it comes only from the cookie.
            get { return _OperId; }
            set { _OperId = value; }
        }

        private string _OperName;
        /// <summary>
        /// 操作员名称
        /// </summary>
        public string OperName
        {
            // SetCookie trims this value, so it must not be set to null.
            get { return _OperName; }
            set { _OperName = value; }
        }

        private string _OperMobile;
        /// <summary>
        /// 操作员手机号-电子工牌ID
        /// </summary>
        public string OperMobile
        {
            // SetCookie calls ToString on this value, so it must stay non-null.
            get { return _OperMobile; }
            set { _OperMobile = value; }
        }

        /// <summary>
        ///验光师
        /// </summary>
        private bool _technician_flag;

        /// <summary>
        /// Neither technician member is written to the cookie, so both are lost when Gvar rebuilds
        /// the object from it.
        /// </summary>
        public bool Technician_flag
        {
            get { return _technician_flag; }
            set { _technician_flag = value; }
        }


         private string _technician_no;
        /// <summary>
        /// 验光师员工编号
        /// </summary>
        public string Technician_no
        {
            // A null field reads back as "", so callers need no null check; unlike most fields, it
            // has no constructor default.
            get { return _technician_no == null ? "" : _technician_no; }
            set { _technician_no = value; }
        }
        /// <summary>
        /// 本地网络连接类型
        /// </summary>
        private string _ConType;
        /// <summary>
        /// Written to the cookie as ConType, but Gvar does not read it back, so a rebuilt instance
        /// has "".
        /// </summary>
        public string ConType
        {
            get { return _ConType; }
            set { _ConType = value; }
        }
        private string _RightItemClsNo;
        /// <summary>
        /// Not carried in the cookie; a rebuilt instance has the constructor's "".
        /// </summary>
        public string RightItemClsNo
        {
            get { return _RightItemClsNo; }
            set { _RightItemClsNo = value; }
        }
        private string _cashierFlag;
        public string CashierFlag
        {
            get { return _cashierFlag; }
            set { _cashierFlag = value; }
        }

         /// <summary>
         /// 营业员注册标记
         /// </summary>
        private bool _sale_flag;
        public bool Sale_flag
        {
            get { return _sale_flag; }
            set { _sale_flag = value; }
        }
        /// <summary>
        /// 营业员号
        /// </summary>
        private string _sale_id;
        public string Sale_id
        {
            // Same null-to-empty getter; Gvar also applies ?? "" when reading this value from the
            // cookie.
            get { return _sale_id == null ? "" : _sale_id; }
            set { _sale_id = value; }
        }
        /// <summary>
        /// 全店通营业员标记
        /// </summary>
        private bool super_grant_flag;
        public bool SuperGrant_flag
        {
            get { return super_grant_flag; }
            set { super_grant_flag = value; }
        }
        
        /// <summary>
        /// 地区级别用户
        /// </summary>
        private bool _IsAreaOper;
        public bool IsAreaOper
        {
            get { return _IsAreaOper; }
            set { _IsAreaOper = value; }
        }

        /// <summary>
        /// 单据门店查看范围类型
        /// 1.本部 2.下级门店 3.本部和下级门店
        /// </summary>
        private string _DataGrantType;
        public string DataGrantType
        {
            // Written to the cookie but not read back by Gvar, so a rebuilt instance has "".
            get { return _DataGrantType; }
            set { _DataGrantType = value; }
        }

        

        /// <summary>
        /// 判断是否有单据权限-MainPage权限菜单用
        /// </summary>
        private bool _Stock_Flag;
        /// <summary>
        /// Written to the cookie under the name StockFlag, not stock_flag, as "1" or "0".
        /// </summary>
        public bool stock_flag
        {
            get { return _Stock_Flag; }
            set { _Stock_Flag = value; }
        }

        private string _LoginBranchNo;
        /// <summary>
        /// 登录门店号
        /// </summary>
        public string LoginBranchNo
        {
            get { return _LoginBranchNo; }
            set { _LoginBranchNo = value; }
        }

        private string _LoginBranchName;
        /// <summary>
        /// 登录门店名称
        /// </summary>
        public string LoginBranchName
        {
            get { return _LoginBranchName; }
            set { _LoginBranchName = value; }
        }

        private string _BranchUp;
        /// <summary>
        /// 管控门店号
        /// </summary>
        public string BranchUp
        {
            // Not in the cookie; a rebuilt instance has "".
            get { return _BranchUp; }
            set { _BranchUp = value; }
        }

        private string _BranchHeader;
        /// <summary>
        /// 大客户门店号
        /// </summary>
        public string BranchHeader
        {
            get { return _BranchHeader; }
            set { _BranchHeader = value; }
        }

        private bool _isBranchLeague;
        /// <summary>
        /// 是否是门店联营
        /// </summary>
        public bool IsBranchLeague
        {
            get { return _isBranchLeague; }
            set { _isBranchLeague = value; }
        }

        private bool _isSupVisible;
        /// <summary>
        /// 是否主部可见
        /// </summary>
        public bool IsSupVisible
        {
            get { return _isSupVisible; }
            set { _isSupVisible = value; }
        }

        private string _StockNo;
        /// <summary>
        /// 当前门店
        /// </summary>
        public string StockNo
        {
            get { return _StockNo; }
            set { _StockNo = value; }
        }

        private string _StockName;
        /// <summary>
        /// 当前门店名称
        /// </summary>
        public string StockName
        {
            // SetCookie writes the stock name, but Gvar restores only StockNo, so after a rebuild
            // StockName is "".
            get { return _StockName; }
            set { _StockName = value; }
        }

        private string _TryStockNo;
        /// <summary>
        /// 样机当前门店
        /// </summary>
        public string TryStockNo
        {
            // The two try-stock fields start as "" and are not carried in the cookie.
            get { return _TryStockNo; }
            set { _TryStockNo = value; }
        }

        private string _TryStockName;
        /// <summary>
        /// 当前样机门店名称
        /// </summary>
        public string TryStockName
        {
            get { return _TryStockName; }
            set { _TryStockName = value; }
        }

        private string _TradeType;
        /// <summary>
        /// 当前门店业务类型 0=零售店;1=批发店
        /// </summary>
        public string TradeType
        {
            get { return _TradeType; }
            set { _TradeType = value; }
        }

        private string _IsVipOnly;
        /// <summary>
        /// 是否只有会员才能销售，0=否，1=是
        /// </summary>
        public string IsVipOnly
        {
            // Stored as the text "0" or "1" rather than as a bool. SetCookie writes it, but Gvar
            // does not read it back, so a rebuilt instance has "0".
            get { return _IsVipOnly; }
            set { _IsVipOnly = value; }
        }

        private string _BranchAddress;
        /// <summary>
        /// 当前门店的地址
        /// </summary>
        public string BranchAddress
        {
            // BranchAddress, BranchMan and BranchTel start as empty strings and are not carried in
            // the cookie.
            get { return _BranchAddress; }
            set { _BranchAddress = value; }
        }

        private string _BranchMan;
        /// <summary>
        ///  当前门店的联系人
        /// </summary>
        public string BranchMan
        {
            get { return _BranchMan; }
            set { _BranchMan = value; }
        }

        private string _BranchTel;
        /// <summary>
        /// 当前门店的电话
        /// </summary>
        public string BranchTel
        {
            get { return _BranchTel; }
            set { _BranchTel = value; }
        }

        private string _cusName;
        /// <summary>
        /// 公司名称
        /// </summary>
        public string Cus_Name
        {
            get { return _cusName; }
            set { _cusName = value; }
        }

        private string _cusAddress;
        /// <summary>
        /// 公司地址
        /// </summary>
        public string Cus_Address
        {
            get { return _cusAddress; }
            set { _cusAddress = value; }
        }

        private string _CBranchAearNo;
        /// <summary>
        /// 当前门店区域编号
        /// </summary>
        public string CBranchAearNo
        {
            get { return _CBranchAearNo; }
            set { _CBranchAearNo = value; }
        }

        private string _CBranchAearName;
        /// <summary>
        /// 当前门店区域名称
        /// </summary>
        public string CBranchAearName
        {
            get { return _CBranchAearName; }
            set { _CBranchAearName = value; }
        }


        private string _dateFormat;
        /// <summary>
        /// 日期格式
        /// </summary>
        public string DateFormat
        {
            get { return _dateFormat; }
            // Stores the value, then replaces it with "yyyy-MM-dd" if it is empty or only
            // whitespace, so the property never holds a blank format; a null value throws on Trim.
            set
            {
                _dateFormat = value;
                if (_dateFormat.Trim().Length == 0)
                    _dateFormat = "yyyy-MM-dd";
            }
        }
        private string _dateTimeFormat;
        /// <summary>
        /// 日期时分秒格式
        /// </summary>
        public string DateTimeFormat
        {
            get { return _dateTimeFormat; }
            // Same blank-to-default rule, with "yyyy-MM-dd HH:mm:ss" as the fallback.
            set
            {
                _dateTimeFormat = value;
                if (_dateTimeFormat.Trim().Length == 0)
                    _dateTimeFormat = "yyyy-MM-dd HH:mm:ss";
            }
        }
        private string _numberFormat;
        /// <summary>
        /// 数量格式
        /// </summary>
        public string NumberFormat
        {
            get { return _numberFormat; }
            // "####0.00" prints at least one integer digit and exactly two decimals. For example,
            // 1234.5 prints as "1234.50" and 0.5 as "0.50"; the extra # positions change nothing.
            set
            {
                _numberFormat = value;
                if (_numberFormat.Trim().Length == 0)
                    _numberFormat = "####0.00";
            }
        }
        private string _rateFormat;
        /// <summary>
        /// 折扣格式
        /// </summary>
        public string RateFormat
        {
            get { return _rateFormat; }
            // The blank fallback here is "#########0.0000", while the constructor default is
            // "####0.0000". Both print four decimals and every integer digit, for example 0.85 as
            // "0.8500", so their output is the same.
            set
            {
                _rateFormat = value;
                if (_rateFormat.Trim().Length == 0)
                    _rateFormat = "#########0.0000";
            }
        }
        private string _priceFormat;
        /// <summary>
        /// 单价格式
        /// </summary>
        public string PriceFormat
        {
            get { return _priceFormat; }
            // Same blank-to-"####0.00" rule as NumberFormat; for example, a price of 12 prints as
            // "12.00".
            set
            {
                _priceFormat = value;
                if (_priceFormat.Trim().Length == 0)
                    _priceFormat = "####0.00";
            }
        }
        private string _amountFormat;
        /// <summary>
        /// 金额格式
        /// </summary>
        public string AmountFormat
        {
            get { return _amountFormat; }
            // Same rule for amounts; rounding goes away from zero, so -3.456 prints as "-3.46".
            set
            {
                _amountFormat = value;
                if (_amountFormat.Trim().Length == 0)
                    _amountFormat = "####0.00";
            }
        }

        private string _OperRight;
        /// <summary>
        /// 操作员权限位
        /// </summary>
        public string OperRight
        {
            // Not carried in the cookie, so a rebuilt instance has the constructor default.
            get { return _OperRight; }
            set { _OperRight = value; }
        }

        private decimal _RightDiscountRate;
        /// <summary>
        /// 单笔权限折扣
        /// </summary>
        public decimal RightDiscountRate
        {
            // Written to the cookie with decimal.ToString and read back with decimal.Parse, both
            // using the current culture.
            get { return _RightDiscountRate; }
            set { _RightDiscountRate = value; }
        }

        /// <summary>
        /// 权限   0不可见 1可见
        /// </summary>
        private string _PriceRight;
        public string PriceRight
        {
            // Round-trips through the cookie as plain text.
            get { return _PriceRight; }
            set { _PriceRight = value; }
        }

        private bool _IsItemBatch;
        /// <summary>
        /// 是否启用调拨单、批发单批次控制
        /// </summary>
        public bool IsItemBatch
        {
            // Not carried in the cookie; a rebuilt instance has false.
            get { return this._IsItemBatch; }
            set { this._IsItemBatch = value; }
        }

        private string _ItemClsDataGrant;
        /// <summary>
        /// 商品小类授权编码
        /// </summary>
        public string ItemClsDataGrant
        {
            // Not carried in the cookie. GlobalContext caches it per operator in SetContext and
            // reloads it from that cache when Gvar rebuilds the object; if the entry is gone, the
            // value becomes "".
            get
            {
                return _ItemClsDataGrant;
            }
            set
            {
                _ItemClsDataGrant = value;
            }
        }

        private string _ItemBrandDataGrant;
        /// <summary>
        /// 商品品牌授权编码
        /// </summary>
        public string ItemBrandDataGrant
        {
            // Same cache round trip as ItemClsDataGrant, under the operator's itemBrand key.
            get
            {

                return _ItemBrandDataGrant;
            }
            set
            {
                _ItemBrandDataGrant = value;
            }
        }
        /// <summary>
        /// 业务类型默认0.零售，1.批发
        /// </summary>
        private string _business_type;
        public string business_type
        {
            get { return _business_type; }
            set { _business_type = value; }
        }

        /// <summary>
        /// 版本类型枚举
        /// </summary>
        public enum TradeVersions
        {
            /// <summary>
            /// 标准版 - 未定义
            /// </summary>
            BZB = 1,
            /// <summary>
            /// 美业云平台 版本
            /// </summary>
            MYYP = 2,
            /// <summary>
            /// 定制云平台 版本
            /// </summary>
            HZYP = 3,
            /// <summary>
            /// 定制商贸 版
            /// </summary>
            XXSP = 4
        }

        /// <summary>
        /// 版本 log平台、美业
        /// </summary>
        private string _tradeVersion;
        /// <summary>
        /// Held as a string, not as the TradeVersions enum. It is written to the cookie but not
        /// read back by Gvar.
        /// </summary>
        public string TradeVersion
        {
            get { return _tradeVersion; }
            set { _tradeVersion = value; }
        }
        private string _Decision_Flag;
        public string Decision_Flag
        {
            get { return _Decision_Flag; }
            set { _Decision_Flag = value; }
        }
        private string _MobileRight;
        /// <summary>
        /// 启用发微信短信否
        /// </summary>
        public string MobileRight
        {
            // Written to the cookie but not read back by Gvar, so a rebuilt instance has the
            // constructor default.
            get { return _MobileRight; }
            set { _MobileRight = value; }
        }
        /// <summary>
        /// 扫描验证码
        /// </summary>
        public string ScanCode { get; set; }

        /// <summary>
        /// 验证时微信返回的Openid
        /// </summary>
        public string OpenState { get; set; }
        /// <summary>
        /// 是否微信登录
        /// </summary>
        public bool WxLogin { get; set; }
        /// <summary>
        /// 是否app登录
        /// </summary>
        public bool IsAppLogin { get; set; }

        /// <summary>
        /// 微信token
        /// </summary>
        public string WxdToken { get; set; }
        /// <summary>
        /// 验证时间
        /// </summary>
        public Int64 WxdTokenExpireInSeconds { get; set; }
        /// <summary>
        /// Null until set. None of the Wxd members go into the cookie, so they exist only in the
        /// session object.
        /// </summary>
        public DateTime? WxdTokenCreated { get; set; }
    }
}
