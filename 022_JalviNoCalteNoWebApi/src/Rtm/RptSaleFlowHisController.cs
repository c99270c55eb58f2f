/*
 * Adds a POST action to the grouped sale-flow history report that looks up one drp receipt by its
 * flow number. When the body or its flow_no key is missing, the action answers with success false
 * and a formatted message. Otherwise the app service runs the query with the caller's operator,
 * branch, trade type and area context.
 */
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Common;
using JalviNo.CalteNo.Application.Rtm;
using JalviNo.CalteNo.Common;
using JalviNo.CalteNo.Infrastructure;
using System.Net.Http;
using System.Web.Http;

namespace JalviNo.CalteNo.WebApi.Rtm
{
    public class RptSaleFlowHisController : BaseGroupReportController<RptSaleFlowHisDTO>
    {
        public RptSaleFlowHisController() : base(new RptSaleFlowHisAppService())
        {

        }
        /// <summary>
        /// 根据单号查询drp小票
        /// </summary>
        [HttpPost]
        public JObject QueryPos([FromBody] JObject data)
        {
            JObject ret = new JObject();
            if (data == null)
            {
                ret.Add(new JProperty("success", false));
                ret.Add(new JProperty("message", string.Format(Message.ArgNull, "data")));
                return ret;
            }
            // This only checks that the key is present, and the value is converted to a string
            // below.
            if (data["flow_no"] == null)
            {
                ret.Add(new JProperty("success", false));
                ret.Add(new JProperty("message", string.Format(Message.ArgNull, "flow_no")));
                return ret;
            }
            string message = "";
            string flowNo = data["flow_no"].ToObject<string>();
            // The service signals failure by returning null and passing its reason back through
            // the ref message.
            PosPreviewDTO rt = (GroupAS as RptSaleFlowHisAppService).QueryPos(flowNo, CurrentOperId, CurrentBranchNo, CurrentBranchTradeType, IsAreaLogin, CurrentAreaNo, ref message);
            if(rt == null)
            {
                ret.Add(new JProperty("success", false));
                ret.Add(new JProperty("message", message));
                return ret;
            }
            // A successful response carries only data, with no success property.
            ret.Add(new JProperty("data", JObject.FromObject(rt)));
            return ret;

        }
    }
}
