/*
 * Describes one stored-value sheet that is due to expire, with its plan, nullable expiry date, the
 * member's branch, card, name, mobile and open id, and messages to send.
 */
using System;
using System.Collections.Generic;


namespace EVMETOR.AutoMess.Model.VipStored
{
    public class StoredExpireWarn
    {
        public string StoredSheetNo { get; set; }

        public string StoredPlanName { get; set; }

        public DateTime? ExpireDate { get; set; }

        public string VipBranchNo { get; set; }

        public string VipCardId { get; set; }

        public string VipFullName { get; set; }

        public string VipMobbile { get; set; }

        public string VipOpenId { get; set; }

        public List<MessTransferContent> MessTransfers { get; set; }
    }
}
