using System.Collections.Generic;

namespace EVMETOR.Common.Common
{
    // The messages exchanged with the cloud member service by CloudMemberService (and 004's order
    // jobs). Field names are the JSON names; dates are millisecond stamps as text and amounts are in
    // hundredths (see CloudMemberService.StampToDateTime and Amount2Decimal).

    /// <summary>
    /// The posted envelope: merchantId in clear, data the Base64 AES cipher of a PrivateInfoDTO.
    /// </summary>
    public class AesInfoDTO
    {
        public long merchantId { get; set; }
        public string data { get; set; }
    }

    public class PrivateInfoDTO
    {
        public string branchNo { get; set; }
        public int dataPermissionFlag { get; set; }
        public string dataBranchNoArr { get; set; }
        public string appSoftwareNo { get; set; }
        public object paramData { get; set; }
    }

    /// <summary>
    /// Every reply: returnCode 1000 is success (1002 / 1008 are accepted where the callers say so).
    /// </summary>
    public class CloudBaseResponse<T>
    {
        public int returnCode { get; set; }
        public string message { get; set; }
        public T dataInfo { get; set; }
    }

    /// <summary>
    /// Count query of rows changed since startTime.
    /// </summary>
    public class GoodsCreateCountDTO<TMerchant, TStart>
    {
        public GoodsCreateCountDTO(TMerchant merchantId, TStart startTime)
        {
            this.merchantId = merchantId;
            this.startTime = startTime;
        }
        public TMerchant merchantId { get; set; }
        public TStart startTime { get; set; }
    }

    /// <summary>
    /// One page of rows changed since startTime: pageSize rows from offset.
    /// </summary>
    public class IncreDataCreateQueryDTO<TMerchant, TSize, TStart, TOffset>
    {
        public IncreDataCreateQueryDTO(TMerchant merchantId, TSize pageSize, TStart startTime, TOffset offset)
        {
            this.merchantId = merchantId;
            this.pageSize = pageSize;
            this.startTime = startTime;
            this.offset = offset;
        }
        public TMerchant merchantId { get; set; }
        public TSize pageSize { get; set; }
        public TStart startTime { get; set; }
        public TOffset offset { get; set; }
    }

    public class VipLevelQueryDTO<TBranch, TPage, TSize, TOffset, TMerchant>
    {
        public VipLevelQueryDTO(TBranch branchNo, TPage pageNum, TSize pageSize, TOffset offset, TMerchant merchantId)
        {
            this.branchNo = branchNo;
            this.pageNum = pageNum;
            this.pageSize = pageSize;
            this.offset = offset;
            this.merchantId = merchantId;
        }
        public TBranch branchNo { get; set; }
        public TPage pageNum { get; set; }
        public TSize pageSize { get; set; }
        public TOffset offset { get; set; }
        public TMerchant merchantId { get; set; }
    }

    /// <summary>
    /// One member card as VipInfoDownload writes it into t_rm_vip_info.
    /// </summary>
    public class VipDetailDTO
    {
        public string cardNo { get; set; }
        public string levelNo { get; set; }
        public string memberName { get; set; }
        public string memberSex { get; set; }
        public string memberMobile { get; set; }
        public string email { get; set; }
        public string certNo { get; set; }
        public string bth_flag { get; set; }
        public string memberBirthday { get; set; }
        public string memberFee { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public int? limitQuantity { get; set; }
        /// <summary>1 normal, 2 lost, 3 scrapped, 4 locked, 5 closed (CloudMemberService.VipStatus2Map).</summary>
        public int status { get; set; }
        public string branchNo { get; set; }
        public string operateDate { get; set; }
        public string operateId { get; set; }
        public string parentCardId { get; set; }
        public string marriage { get; set; }
        public string birthPlace { get; set; }
        public string registerPlace { get; set; }
        public string livePlace { get; set; }
        public string company { get; set; }
        public string duty { get; set; }
        public string degree { get; set; }
        public string hobby { get; set; }
        public string remark { get; set; }
        public string updatedBy { get; set; }
        public string updatedTime { get; set; }
        public string salt { get; set; }
        public string password { get; set; }
        /// <summary>2 means the card was deleted in the cloud.</summary>
        public int deleted { get; set; }
    }

    public class VipAccountDTO
    {
        public string memberCardNo { get; set; }
        public string appAccount { get; set; }
    }

    /// <summary>
    /// One member level as VipLevelDownload writes it into t_rm_vip_type.
    /// </summary>
    public class VipMemberLevel
    {
        public string levelNo { get; set; }
        public string levelName { get; set; }
        public int? preferentialWay { get; set; }
        public string preferentialDiscount { get; set; }
        public string preferentialItem { get; set; }
        public int? scoredAbility { get; set; }
        public int? financeAbility { get; set; }
        public int? financeItemAbility { get; set; }
        public int? limitQuantity { get; set; }
        public string remark { get; set; }
        public string updatedTime { get; set; }
        public List<object> scoredDeductionRuleList { get; set; }
    }

    public class ConsumeOrderParamDTO
    {
        public string merchantId { get; set; }
        public string branchNo { get; set; }
        public string cardNo { get; set; }
        public string description { get; set; }
        public string mainOrderNo { get; set; }
        public string operateOrderNo { get; set; }
        public string operateBy { get; set; }
        public string operateName { get; set; }
        public string operateTime { get; set; }
        public int operateSubType { get; set; }
        public int limitQuantityFlag { get; set; }
        public decimal amount { get; set; }
        public decimal scored { get; set; }
        public int orderOrigin { get; set; }
        public int status { get; set; }
    }

    public class ConsumeOrderConfirmBoDTO
    {
        public string merchantId { get; set; }
        public string operateOrderNo { get; set; }
        public int confirmTag { get; set; }
        public string updatedBy { get; set; }
    }

    public class ConsumeRefundOrderParamDTO
    {
        public string merchantId { get; set; }
        public string branchNo { get; set; }
        public string cardNo { get; set; }
        public string description { get; set; }
        public string mainOrderNo { get; set; }
        public string operateOrderNo { get; set; }
        public string refundOrderNo { get; set; }
        public string operateBy { get; set; }
        public string operateTime { get; set; }
        public int operateSubType { get; set; }
        public int orderOrigin { get; set; }
        public decimal amount { get; set; }
        public decimal scored { get; set; }
    }

    /// <summary>
    /// The order the service saved; the callers only test the reply for null.
    /// </summary>
    public class ConsumeOrderDTO
    {
        public string operateOrderNo { get; set; }
    }
}
