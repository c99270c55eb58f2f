/*
 * Packages a card recharge request as a BaseCommand, filled either through setters after the empty
 * constructor or all at once.
 */
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.PublicComponent;

namespace JalviNo.CalteNo.Domain.Feature.Command
{
    public class VipCardRechargeSendPlusCommand : BaseCommand
    {
        public string CardId { get; set; }

        public string BranchNo { get; set; }

        public string OperId { get; set; }

        public decimal RechargeAmt { get; set; }

        public string SendFlowNo { get; set; }

        public string[] SendPlus { get; set; }

        /// <summary>
        /// Leaves the strings and the array null and the amount zero until the setters run.
        /// </summary>
        public VipCardRechargeSendPlusCommand()
        {
        }

        /// <summary>
        /// Copies each argument unchanged, so null or empty values are not rejected.
        /// </summary>
        public VipCardRechargeSendPlusCommand(string cardId, string branchNo, string operId, decimal rechargeAmt, string sendFlowNo, string[] sendPlus)
        {
            this.CardId = cardId;
            this.BranchNo = branchNo;
            this.OperId = operId;
            this.SendFlowNo = sendFlowNo;
            this.RechargeAmt = rechargeAmt;
            this.SendPlus = sendPlus;
        }
    }
}
