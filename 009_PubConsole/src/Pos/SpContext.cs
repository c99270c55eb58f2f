/*
 * Holds the one process-wide context that the promotion code reads its settings from. SpContext
 * keeps a single static instance, and the host fills its SParam after login. Everything else
 * reaches the databases through SParam.dbHelper or the SGConn pair. Until SParam is set, any
 * caller that dereferences it throws, so the host's login step must run before any lookup.
 */
using PubInstance;

namespace PubConsole
{
    /// <summary>
    /// 前台运行上下文（单例）：宿主程序登录后填入 SParam
    /// </summary>
    public class SpContext
    {
        /// <summary>
        /// Created by the static initializer, so GetMcContext always returns this same instance and
        /// never null.
        /// </summary>
        private static readonly SpContext _context = new SpContext();

        /// <summary>
        /// 表格/输入框中回车跳到下一格
        /// </summary>
        public static bool EnterToNextCell = true;

        public static SpContext GetMcContext()
        {
            return _context;
        }

        /// <summary>
        /// 系统参数；宿主未设置前为 null
        /// </summary>
        public SysParam SParam { get; set; }
    }

    /// <summary>
    /// 前台系统参数
    /// </summary>
    public class SysParam
    {
        /// <summary>服务器/本地连接</summary>
        public SGConn SGConn { get; set; }
        /// <summary>服务器数据库</summary>
        public DBHelper dbHelper { get; set; }
        /// <summary>"1" 启用 WCF 会员服务</summary>
        public string enabled_wcf { get; set; } = "0";
        /// <summary>
        /// These start as empty strings rather than null, so they can be compared or concatenated
        /// before the host assigns them.
        /// </summary>
        public string ProductId { get; set; } = string.Empty;
        public string BranchNo { get; set; } = string.Empty;
        /// <summary>退货参与特价</summary>
        public bool PosReturnTj { get; set; }
        /// <summary>特价商品参与整单促销</summary>
        public bool IsSpePriceJoinFull { get; set; }
        /// <summary>促销按原价计算</summary>
        public bool IsPromotionSourceCx { get; set; }
        /// <summary>可查看进价等价格</summary>
        public bool PriceRight { get; set; }
        /// <summary>
        /// These format strings are applied to DataGridView column styles in the detail editor; the
        /// default shows two decimals, e.g. 3 is displayed as 3.00.
        /// </summary>
        public string PriceFormat { get; set; } = "0.00";
        public string NumberFormat { get; set; } = "0.00";
        public string AmountFormat { get; set; } = "0.00";
    }

    /// <summary>
    /// 联网/脱机连接：联网时查询服务器，否则查询本地库
    /// </summary>
    public class SGConn
    {
        /// <summary>
        /// This flag tells callers which data access object to use. The two DAL references are
        /// plain auto-properties and stay null until the host assigns them.
        /// </summary>
        public bool IsConnectServer { get; set; }
        public ServerDal ServerDal { get; set; }
        public LocalDal LocalDal { get; set; }
    }
}
