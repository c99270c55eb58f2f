using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 到期预警
    /// </summary>
    public class StoredExpireWarn
    {
        /// <summary>
        /// 卡单号
        /// </summary>
        public string StoredSheetNo { get; set; }

        /// <summary>
        /// 卡类名称
        /// </summary>
        public string StoredPlanName { get; set; }

        /// <summary>
        /// 到期日期(有效日期)
        /// </summary>
        public DateTime? ExpireDate { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string VipBranchNo { get; set; }

        /// <summary>
        /// Member card identifier.
        /// </summary>
        public string VipCardId { get; set; }

        public string VipFullName { get; set; }

        /// <summary>
        /// Property name is spelled VipMobbile; keep the spelling, since renaming it changes the
        /// public member name that callers and any name-based mapping rely on.
        /// </summary>
        public string VipMobbile { get; set; }

        /// <summary>
        /// 门店开发微信用户openId
        /// </summary>
        public string VipOpenId { get; set; }

        /// <summary>
        /// May be null, because no constructor sets it, so check before iterating.
        /// </summary>
        public List<MessTransferContent> MessTransfers { get; set; }

        public string flow_id { get; set; }
    }
}
