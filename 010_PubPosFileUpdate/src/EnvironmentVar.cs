using System;

namespace PubPosFileUpdate
{
    /// <summary>
    /// Binary serialization stores the backing fields of these auto-properties, so renaming or
    /// retyping a property breaks reading data saved earlier. IsOnline and RegNum are text, not
    /// bool or number.
    /// </summary>
    [Serializable]
    public class EnvironmentVar
    {
        //启用win8
        public bool EnabledWin8 { get; set; }
        /// <summary>
        /// 是否在线
        /// </summary>
        public string IsOnline { get; set; }

        /// <summary>
        /// 加密锁编号
        /// </summary>
        public string DongleNo { get; set; }

        /// <summary>
        /// 加密锁序列号
        /// </summary>
        public string DongleSn { get; set; }

        /// <summary>
        /// 产品编号
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// 最后更新日期
        /// </summary>
        public string VerDate { get; set; }

        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        ///注册授权台数 
        /// </summary>
        public string RegNum { get; set; }

        /// <summary>
        /// POS终端号
        /// </summary>
        public string PosNo { get; set; }
    }
}
