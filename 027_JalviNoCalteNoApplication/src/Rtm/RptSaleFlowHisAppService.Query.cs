using System;

namespace JalviNo.CalteNo.Application.Rtm
{
    public partial class RptSaleFlowHisAppService
    {
        /// <summary>
        /// DRP 小票 of a sale flow; null with the reason in message when there is none.
        /// </summary>
        public PosPreviewDTO QueryPos(string flowNo, string operId, string branchNo, string tradeType, bool isArea, string areaNo, ref string message)
        {
            throw new NotImplementedException("RptSaleFlowHisAppService.QueryPos");
        }
    }
}
