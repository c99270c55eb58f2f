using JalviNo.CalteNo.Domain.Core;

namespace JalviNo.CalteNo.Domain.Service.Command
{
	using JalviNo.CalteNo.Common;
	using JalviNo.CalteNo.Infrastructure.Repositories;

	/// <summary>
	/// 储值充值赠送计次操作
	/// </summary>
	public class VipCardRechargeSendTimesServiceCommand : BaseCommand
	{
		/// <summary>
		/// Parameterless constructor for filling the properties one by one.
		/// </summary>
		public VipCardRechargeSendTimesServiceCommand()
		{
		}

		/// <summary>
		/// 会员卡档案ID
		/// </summary>
		public string CardId { get; set; }

		/// <summary>
		/// 门店编号
		/// </summary>
		public string BranchNo { get; set; }

		/// <summary>
		/// 操作员
		/// </summary>
		public string OperId { get; set; }

		/// <summary>
		/// 充值赠送的流水号
		/// </summary>
		public string SendFlowNo { get; set; }

		/// <summary>
		/// 充值赠送的计次项目的卡号
		/// </summary>
		public string SendTimesNos { get; set; }

		/// <summary>
		/// 充值赠送计次
		/// </summary>
		/// <param name="cardId">卡号</param>
		/// <param name="branchNo">门店编号</param>
		/// <param name="operId">操作员</param>
		/// <param name="sendFlowNo">充值赠送流水</param>
		/// <param name="sendTimesNos">充值赠送的计次项目的卡号</param>
		public VipCardRechargeSendTimesServiceCommand(string cardId, string branchNo, string operId, string sendFlowNo , string sendTimesNos)
		{
			// Values are stored as given, with no checks. SendTimesNos is a '|'-separated list of
			// package numbers, e.g. "A01|A02" grants two packages.
			this.CardId = cardId;
			this.BranchNo = branchNo;
			this.OperId = operId;
			this.SendFlowNo = sendFlowNo;
			this.SendTimesNos = sendTimesNos;
		}
		
	}
}
