using JalviNo.CalteNo.Domain.Core;

namespace JalviNo.CalteNo.Domain.Vip.Command
{
	public class VipCardRechargeSendRebateCommand: BaseCommand
	{
		/// <summary>
		/// Parameterless constructor for filling the properties one by one.
		/// </summary>
		public VipCardRechargeSendRebateCommand()
		{
		}

		/// <summary>
		/// 卡ID
		/// </summary>
		public string CardId { get; set; }

		/// <summary>
		/// 流水号
		/// </summary>
		public string FlowNo { get; set; }

		/// <summary>
		/// 赠送返点计划ID
		/// </summary>
		public decimal SendPlanFlowId { get; set; }

		/// <summary>
		/// 门店号
		/// </summary>
		public string BranchNo { get; set; }

		/// <summary>
		/// 操作员
		/// </summary>
		public string OperId { get; set; }

		/// <summary>
		/// 是否是联网单据
		/// </summary>
		public string IsOnline { get; set; }

		/// <summary>
		/// 会员充值赠送返点操作
		/// </summary>
		/// <param name="cardId">会员卡ID</param>
		/// <param name="flowNo">流水号</param>
		/// <param name="sendPlanFlowId">赠送计划ID</param>
		/// <param name="branchNo">门店号</param>
		/// <param name="operId">操作员</param>
		/// <param name="isOnline">是否是联网单据</param>
		public VipCardRechargeSendRebateCommand(string cardId, string flowNo , decimal sendPlanFlowId , string branchNo, string operId , string isOnline)
		{
			// IsOnline is kept as a string flag, not a bool, and is not checked.
			this.CardId = cardId;
			this.FlowNo = flowNo;
			this.SendPlanFlowId = sendPlanFlowId;
			this.BranchNo = branchNo;
			this.OperId = operId;
			this.IsOnline = isOnline;
		}
	}
}
