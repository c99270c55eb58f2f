/*
 * Carries a recharge flow number and a send plan ID; its only constructor is parameterless, so
 * callers set both properties.
 */
using JalviNo.CalteNo.Domain.Core;

namespace JalviNo.CalteNo.Domain.Vip.Command
{
	public class WebChatVipRechargeSendCommand : BaseCommand
	{
		/// <summary>
		/// 流水号
		/// </summary>
		public string RechargeFlowNo { get; set; }

		/// <summary>
		/// 赠送计划ID
		/// </summary>
		public decimal SendPlanId { get; set; }

		public WebChatVipRechargeSendCommand()
		{
		}
	}
}
