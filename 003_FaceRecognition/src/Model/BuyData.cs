/*
 * Holds two decimal spending thresholds, one for members and one for non-members, as plain get/set
 * properties with no validation.
 */
namespace FaceRecognition.Model
{
    public class BuyData
    {
        decimal vipAmt;
        /// <summary>
        /// 会员消费门槛
        /// </summary>
        public decimal VIPAmt
        {
            get { return vipAmt; }
            set { vipAmt = value; }
        }
        decimal notVipAmt;
        /// <summary>
        /// 非会员消费门槛
        /// </summary>
        public decimal NotVipAmt
        {
            get { return notVipAmt; }
            set { notVipAmt = value; }
        }
    }
}
