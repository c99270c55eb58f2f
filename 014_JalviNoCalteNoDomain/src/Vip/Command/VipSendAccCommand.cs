namespace JalviNo.CalteNo.Domain.Vip.Command
{
	using JalviNo.CalteNo.Domain.Core;
	using System;

	/// <summary>
	/// 赠送现金操作
	/// </summary>
	public class VipSendAccCommand : BaseCommand
	{
		/// <summary>
		/// Parameterless constructor; SendTime stays at DateTime's default unless set.
		/// </summary>
		public VipSendAccCommand() { }

		/// <summary>
		/// 卡ID
		/// </summary>
		public string CardId { get; set; }

		/// <summary>
		/// 流水号
		/// </summary>
		public string FlowNo { get; set; }

		/// <summary>
		/// 赠送金额
		/// </summary>
		public decimal SendAcc { get; set; }

		/// <summary>
		/// 消费金额
		/// </summary>
		public decimal ConsumAmt { get; set; }

		/// <summary>
		/// 门店号
		/// </summary>
		public string BranchNo { get; set; }

		/// <summary>
		/// 操作员
		/// </summary>
		public string OperId { get; set; }

		/// <summary>
		/// 购物时间
		/// </summary>
		public DateTime SendTime { get; set; }

		/// <summary>
		/// 备注
		/// </summary>
		public string Memo { get; set; }

		/// <summary>
		/// 会员赠送现金操作
		/// </summary>
		/// <param name="cardId">会员卡档案ID</param>
		/// <param name="flowNo">流水号</param>
		/// <param name="sendAcc">赠送金额</param>
		/// <param name="consumAmt">消费金额</param>
		/// <param name="branchNo">门店编码</param>
		/// <param name="operId">操作ID</param>
		/// <param name="memo">备注</param>
		public VipSendAccCommand(string cardId, string flowNo, decimal sendAcc, decimal consumAmt, string branchNo, string operId, string memo)
		{
			// Amounts are stored with no range check; a zero or negative SendAcc is kept as given.
			this.CardId = cardId;
			this.FlowNo = flowNo;
			this.SendAcc = sendAcc;
			this.ConsumAmt = consumAmt;
			this.BranchNo = branchNo;
			this.OperId = operId;
			this.Memo = memo;
			// The short form stamps the current local time; the long form overwrites this
			// afterwards.
			this.SendTime = DateTime.Now;
		}

		/// <summary>
		/// 会员赠送现金操作
		/// </summary>
		/// <param name="cardId">会员卡档案ID</param>
		/// <param name="flowNo">流水号</param>
		/// <param name="sendAcc">赠送金额</param>
		/// <param name="consumAmt">消费金额</param>
		/// <param name="branchNo">门店编码</param>
		/// <param name="operId">操作ID</param>
		/// <param name="memo">备注</param>
		/// <param name="sendTime">赠送时间</param>
		public VipSendAccCommand(string cardId, string flowNo, decimal sendAcc, decimal consumAmt, string branchNo, string operId, string memo, DateTime sendTime)
			: this(cardId, flowNo, sendAcc, consumAmt, branchNo, operId, memo)
		{
			// Runs after the chained constructor, so the given time replaces DateTime.Now.
			this.SendTime = sendTime;
		}
	}
}
