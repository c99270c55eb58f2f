using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Domain.Core;
using System;


namespace JalviNo.CalteNo.Domain.Vip.Command
{
	public class VipSendGoodsCommand:BaseCommand
	{
		/// <summary>
		/// Parameterless constructor; the validity dates stay at DateTime's default until set.
		/// </summary>
		public VipSendGoodsCommand() { }

		/// <summary>
		/// 卡ID
		/// </summary>
		public string CardId { get; set; }

		/// <summary>
		/// 流水号
		/// </summary>
		public string FlowNo { get; set; }

		/// <summary>
		/// 商品编码|数量
		/// </summary>
		public string ItemNoWithQty { get; set; }

		/// <summary>
		/// 门店号
		/// </summary>
		public string BranchNo { get; set; }

		/// <summary>
		/// 操作员
		/// </summary>
		public string OperId { get; set; }

		/// <summary>
		/// 有效期起
		/// </summary>
		public DateTime BeginDate { get; set; }

		/// <summary>
		/// 有效期止
		/// </summary>
		public DateTime EndDate { get; set; }

		/// <summary>
		/// 会员赠送商品操作
		/// </summary>
		/// <param name="cardId">会员卡ID</param>
		/// <param name="flowNo">流水号</param>
		/// <param name="itemNo">商品编码|发放数量</param>
		/// <param name="branchNo">门店号</param>
		/// <param name="operId">操作员</param>
		/// <param name="validateDay">有效天数</param>
		public VipSendGoodsCommand(string cardId, string flowNo, string itemNo, string branchNo, string operId, int validateDay)
		{
			DateTime now = DateTime.Now;
			// Drops the time of day, so validity starts at midnight today.
			DateTime beginDate = SIConverter.TryDateTime(now.ToString("yyyy-MM-dd")).Value;
			// Ends one second before midnight at the end of the last day, e.g. 3 days from the 1st
			// ends at the 4th 23:59:59. Zero days still runs to the end of the first day.
			DateTime endDate = beginDate.AddDays(validateDay).AddDays(1).AddSeconds(-1);

			this.CardId = cardId;
			this.FlowNo = flowNo;
			this.ItemNoWithQty = itemNo;
			this.BranchNo = branchNo;
			this.OperId = operId;
			this.BeginDate = beginDate;
			this.EndDate = endDate;
		}

		/// <summary>
		/// 会员赠送商品操作
		/// </summary>
		/// <param name="cardId">会员卡ID</param>
		/// <param name="flowNo">流水号</param>
		/// <param name="itemNo">商品编码</param>
		/// <param name="branchNo">门店号</param>
		/// <param name="operId">操作员</param>
		/// <param name="beginDate">开始日期</param>
		/// <param name="endDate">结束日期</param>
		public VipSendGoodsCommand(string cardId, string flowNo, string itemNo, string branchNo, string operId, DateTime beginDate, DateTime endDate)
		{
			// The dates are stored as given, with no check that begin comes before end.
			this.CardId = cardId;
			this.FlowNo = flowNo;
			this.ItemNoWithQty = itemNo;
			this.BranchNo = branchNo;
			this.OperId = operId;
			this.BeginDate = beginDate;
			this.EndDate = endDate;
		}
	}
}
