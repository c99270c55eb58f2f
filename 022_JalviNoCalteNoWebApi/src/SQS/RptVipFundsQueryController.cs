/*
 * Serves the member funds report over Web API by extending BaseReportController with paging,
 * sorting, a product check and an export flag. Query checks required fields, reads the summary
 * footer first, then pages through the service using the summary's time. QueryBranches and
 * QueryBranchById are extra POST lookups on the same service instance the base class holds. Query
 * and the two lookups turn any exception into success false with a fixed message.
 */
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Application.SQS;
using JalviNo.CalteNo.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace JalviNo.CalteNo.WebApi.SQS
{
    /// <summary>
    /// 会员往来情况表 控制器
    /// </summary>
    public class RptVipFundsQueryController : BaseReportController<RptVipFundsQueryDTO>
    {
        /// <summary>
        /// Typed handle on the base class's service, used for this report's Query overload and the
        /// two branch lookups.
        /// </summary>
        protected RptVipFundsQueryAppService rptQsv;

        public RptVipFundsQueryController()
            : base(new RptVipFundsQueryAppService())
        {
            // Works only while BaseAS is the object passed to the base constructor above;
            // otherwise the cast throws InvalidCastException.
            rptQsv = (RptVipFundsQueryAppService)this.BaseAS;//继承至BaseReportController，原方法都修改成virtual
        }

        /// <summary>
        /// Returns one page plus a footer row. rows, page and gridFlag must be present; sort and
        /// order are optional. gridFlag is checked only for presence before the whole request is
        /// passed on.
        /// </summary>
        public override GridResponseDTO<RptVipFundsQueryDTO> Query(JObject data)
        {
            GridResponseDTO<RptVipFundsQueryDTO> reVal = new GridResponseDTO<RptVipFundsQueryDTO>(); 
            try
            {
                if (data == null)
                {
                    reVal.success = false;
                    reVal.message = string.Format(Message.ArgNull, "data");
                    return reVal;
                }

                if (data["rows"] == null)
                {
                    reVal.success = false;
                    reVal.message = string.Format(Message.ArgNull, "rows");
                    return reVal;
                }

                if (data["page"] == null)
                {
                    reVal.success = false;
                    reVal.message = string.Format(Message.ArgNull, "page");
                    return reVal;
                }

                if (data["gridFlag"] == null)
                {
                    reVal.success = false;
                    reVal.message = string.Format(Message.ArgNull, "gridFlag");
                    return reVal;
                }

                // ToObject<int> throws on non-integer input, and the catch turns that into a
                // failure response.
                int rows = data["rows"].ToObject<int>();
                int page = data["page"].ToObject<int>();
                string sort = data["sort"] != null ? data["sort"].ToObject<string>() : null;
                string order = data["order"] != null ? data["order"].ToObject<string>() : null;

                bool sortType = true;//排序方式         
                // Descending applies only when a sort column is given and order equals "desc"
                // exactly; in every other case, including "DESC", sorting stays ascending.
                if (!string.IsNullOrEmpty(sort) && order == "desc") sortType = false;

                // Fetching the summary first provides the time for the page query. If it is null,
                // no footer row is added, total stays at its default and sumTime stays null.
                ReportSumDTO<RptVipFundsQueryDTO> summary = GetReportSum(data);//获取统计
                DateTime? sumTime = null;
                if (summary != null)
                {
                    reVal.footer.Add(summary.row);
                    reVal.total = summary.total;
                    sumTime = summary.time;
                }

                Dictionary<string, JToken> dic = CreateDic(data);

                // Page to inclusive range: page 4 with rows 25 gives fromNo 76 and toNo 100.
                int fromNo = (page - 1) * rows + 1;
                int toNo = fromNo + rows - 1;
                // Along with range and sort, the service receives the filter dictionary, the
                // current operator, branch, trade type, area-login flag, area number and the
                // summary time.
                List<RptVipFundsQueryDTO> list = rptQsv.Query(fromNo, toNo, sort, sortType, dic, CurrentOperId,
                 CurrentBranchNo, CurrentBranchTradeType, IsAreaLogin, CurrentAreaNo, sumTime);
                // A null list leaves reVal.rows untouched.
                if (list != null)
                {
                    reVal.rows = list;
                }
                return reVal;
            }
            catch (Exception ex)
            {
                // Every exception is reported with the same fixed configuration message, and the
                // exception text is dropped.
                reVal.success = false;
                reVal.message = "请在旧账薄--旧账薄配置 中完成配置再做查询";
                return reVal;
            }            
        }

        /// <summary>
        /// The summary is built only for sys_prodid values "0", "1" or "2"; anything else returns
        /// success false and data false without calling the base method.
        /// </summary>
        public override QueryOneResponseDTO<bool> CreateReportSum(JObject data)
        {
            Domain.Admin.Implement.SysSettingService sysSettingS = new Domain.Admin.Implement.SysSettingService();
            string sysProdId = sysSettingS.GetSystemValByVarId("sys_prodid", "0", true);//0	通用版 1	婴儿用品管理软件2	孕婴童用品管理软件3	超市购物管理软件 

            if (sysProdId != "0" && sysProdId != "1" && sysProdId != "2")
            {
                return new QueryOneResponseDTO<bool>
                {
                    success = false,
                    message = "仅孕婴童产品支持查询此报表",
                    data = false
                };
            }

            return base.CreateReportSum(data);
        }

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override ExportResponseDTO Export(JObject data)
        {
            // Flags the export with IsQueryByProc set to true before calling the base method. A
            // request that already has that property makes JObject.Add throw.
            data.Add(new JProperty("IsQueryByProc", true));
            return base.Export(data);
        }

        /// <summary>
        /// 根据分区编号查询分区的分店
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [HttpPost]
        public GridResponseDTO<BranchDTO> QueryBranches([FromBody]JObject data)
        {
            GridResponseDTO<BranchDTO> reVal = new GridResponseDTO<BranchDTO>();
            try
            {
                if (data == null)
                {
                    reVal.success = false;
                    reVal.message = string.Format(Message.ArgNull, "data");
                    return reVal;
                }

                // Returns the branches selected by the request filters, ordered by id ascending,
                // with total set to their count.
                Dictionary<string, JToken> dic = CreateDic(data);
                int total = 0;//查询的记录数
                List<BranchDTO> tempList = new List<BranchDTO>();

                tempList = rptQsv.QueryBranches(dic);

                // Ordering here gives the client id order whatever the service returned.
                tempList = tempList.OrderBy(t => t.id).ToList();

                total = tempList.Count;//查询的记录数
                if (tempList != null && tempList.Count > 0)
                {
                    reVal.rows.AddRange(tempList);
                }
                reVal.total = total;
                return reVal;
            }
            catch (Exception ex)
            {
                reVal.success = false;
                reVal.message = "请在旧账薄--旧账薄配置 中完成配置再做查询";
                return reVal;
            }
        }

        /// <summary>
        /// 根据分店编号查询分店
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [HttpPost]
        public QueryOneResponseDTO<BranchDTO> QueryBranchById([FromBody]JObject data)
        {
            QueryOneResponseDTO<BranchDTO> reVal = new QueryOneResponseDTO<BranchDTO>();
            try
            {
                if (data == null)
                {
                    reVal.success = false;
                    reVal.message = string.Format(Message.ArgNull, "data");
                    return reVal;
                }

                if (data["id"] == null)
                {
                    reVal.success = false;
                    reVal.message = string.Format(Message.ArgNull, "id");
                    return reVal;
                }

                // An empty or whitespace-only id is refused without calling the service.
                string id = data["id"].ToObject<string>();
                if (string.IsNullOrEmpty(id.Trim()))
                {
                    reVal.success = false;
                    reVal.message = string.Format("请输入分店编码！", id);
                    return reVal;
                }

                List<BranchDTO> tempList = new List<BranchDTO>();

                tempList = rptQsv.QueryBranchById(id);

                // A single match fills data with count 1. Multiple matches, for example 4, give
                // data null and count 4. No match gives count 0 and a message naming the id, while
                // success keeps its default.
                if (tempList != null && tempList.Count > 0)
                {
                    if (tempList.Count > 1)
                    {
                        reVal.data = null;
                        reVal.count = tempList.Count;
                    }
                    else
                    {
                        reVal.data = tempList[0];
                        reVal.count = tempList.Count;
                    }
                }
                else
                {
                    reVal.data = null;
                    reVal.count = 0;
                    reVal.message = string.Format("分店【{0}】不存在！", id);
                }
                return reVal;
            }
            catch (Exception ex)
            {
                // Like Query, any failure here returns the fixed configuration message.
                reVal.success = false;
                reVal.message = "请在旧账薄--旧账薄配置 中完成配置再做查询";
                return reVal;
            }
        }
    }
}
