/*
 * Generic base for report endpoints. Query serves one grid page with a totals footer,
 * QueryPrintData and Export cover the whole report, and CreateReportSum builds the totals. Each
 * one passes the whole request as a name-to-JToken dictionary, together with the current operator,
 * branch, trade type and area, to the report app service, and each turns exceptions into
 * success=false. Query fetches the totals first, so the row count and the totals timestamp come
 * from the summary, and that timestamp is passed on to the page query.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using JalviNo.CalteNo.Application.Core;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.WebApi
{
    /// <summary>
    /// 报表控制器基类: grid page, print data, export and the totals of one report, each answered
    /// by the report's app service. Every method is virtual so a report can add its own keys.
    /// </summary>
    public class BaseReportController<TDTO> : BaseController where TDTO : class, new()
    {
        public BaseReportController(BaseReportAppService<TDTO> appService)
            : base(appService)
        {
        }

        protected BaseReportAppService<TDTO> ReportAS
        {
            // Exposes the service given to the constructor under its report type.
            get { return (BaseReportAppService<TDTO>)BaseAS; }
        }

        [HttpPost]
        public virtual GridResponseDTO<TDTO> Query([FromBody]JObject data)
        {
            GridResponseDTO<TDTO> reVal = new GridResponseDTO<TDTO>();
            try
            {
                if (data == null)
                {
                    reVal.success = false;
                    reVal.message = string.Format(Message.ArgNull, "data");
                    return reVal;
                }
                // A grid page needs both rows and page. Without either one, the request is refused
                // before any query runs.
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
                int rows = data["rows"].ToObject<int>();
                int page = data["page"].ToObject<int>();
                string sort = data["sort"] != null ? data["sort"].ToObject<string>() : null;
                string order = data["order"] != null ? data["order"].ToObject<string>() : null;
                bool sortType = true;
                // Sorting is ascending unless a sort column is given and order is exactly "desc".
                // An order sent without a sort column stays ascending.
                if (!string.IsNullOrEmpty(sort) && order == "desc") sortType = false;

                // A null summary leaves no footer, keeps total at its default, and passes no sum
                // time to the page query.
                ReportSumDTO<TDTO> summary = GetReportSum(data);
                DateTime? sumTime = null;
                if (summary != null)
                {
                    reVal.footer.Add(summary.row);
                    reVal.total = summary.total;
                    sumTime = summary.time;
                }
                Dictionary<string, JToken> dic = CreateDic(data);
                // The bounds are 1-based and inclusive: page 3 with 20 rows asks for rows 41 to
                // 60, and page 1 asks for rows 1 to rows.
                int fromNo = (page - 1) * rows + 1;
                int toNo = fromNo + rows - 1;
                List<TDTO> list = ReportAS.Query(fromNo, toNo, sort, sortType, dic, CurrentOperId,
                    CurrentBranchNo, CurrentBranchTradeType, IsAreaLogin, CurrentAreaNo, sumTime);
                if (list != null)
                {
                    reVal.rows = list;
                }
                return reVal;
            }
            catch (Exception ex)
            {
                reVal.success = false;
                reVal.message = ex.Message;
                return reVal;
            }
        }

        /// <summary>
        /// 打印数据: every row of the report, unpaged.
        /// </summary>
        [HttpPost]
        public virtual QueryListResponseDTO<TDTO> QueryPrintData([FromBody]JObject data)
        {
            QueryListResponseDTO<TDTO> reVal = new QueryListResponseDTO<TDTO>();
            try
            {
                if (data == null)
                {
                    reVal.success = false;
                    reVal.message = string.Format(Message.ArgNull, "data");
                    return reVal;
                }
                string sort = data["sort"] != null ? data["sort"].ToObject<string>() : null;
                string order = data["order"] != null ? data["order"].ToObject<string>() : null;
                // Same rule as in Query, written as a negation: descending only for a sort column
                // plus "desc".
                bool sortType = !(!string.IsNullOrEmpty(sort) && order == "desc");
                // The range 1 to int.MaxValue returns every row, and no sum time is passed.
                List<TDTO> list = ReportAS.Query(1, int.MaxValue, sort, sortType, CreateDic(data), CurrentOperId,
                    CurrentBranchNo, CurrentBranchTradeType, IsAreaLogin, CurrentAreaNo, null);
                if (list != null)
                {
                    reVal.data = list;
                }
                return reVal;
            }
            catch (Exception ex)
            {
                reVal.success = false;
                reVal.message = ex.Message;
                return reVal;
            }
        }

        [HttpPost]
        public virtual ExportResponseDTO Export([FromBody]JObject data)
        {
            ExportResponseDTO reVal = new ExportResponseDTO();
            try
            {
                if (data == null)
                {
                    reVal.success = false;
                    reVal.message = string.Format(Message.ArgNull, "data");
                    return reVal;
                }
                string sort = data["sort"] != null ? data["sort"].ToObject<string>() : null;
                string order = data["order"] != null ? data["order"].ToObject<string>() : null;
                bool sortType = !(!string.IsNullOrEmpty(sort) && order == "desc");
                // The service writes the file and returns its path, which is all the response
                // carries.
                reVal.filePath = ReportAS.Export(sort, sortType, CreateDic(data), CurrentOperId,
                    CurrentBranchNo, CurrentBranchTradeType, IsAreaLogin, CurrentAreaNo);
                return reVal;
            }
            catch (Exception ex)
            {
                reVal.success = false;
                reVal.message = ex.Message;
                return reVal;
            }
        }

        /// <summary>
        /// 生成合计: data is true when the totals were built.
        /// </summary>
        [HttpPost]
        public virtual QueryOneResponseDTO<bool> CreateReportSum([FromBody]JObject data)
        {
            QueryOneResponseDTO<bool> reVal = new QueryOneResponseDTO<bool>();
            try
            {
                if (data == null)
                {
                    reVal.success = false;
                    reVal.message = string.Format(Message.ArgNull, "data");
                    return reVal;
                }
                string message = "";
                reVal.data = ReportAS.CreateReportSum(CreateDic(data), CurrentOperId, CurrentBranchNo,
                    CurrentBranchTradeType, IsAreaLogin, CurrentAreaNo, out message);
                // The success flag mirrors the service's answer, so a false result carries the
                // service's message.
                reVal.success = reVal.data;
                reVal.message = message;
                return reVal;
            }
            catch (Exception ex)
            {
                reVal.success = false;
                reVal.message = ex.Message;
                return reVal;
            }
        }

        /// <summary>
        /// 获取统计: null when the report has no totals.
        /// </summary>
        protected virtual ReportSumDTO<TDTO> GetReportSum(JObject data)
        {
            int total;
            DateTime? time;
            // total and time are filled only by the service. When it returns no row, both are
            // dropped and the method returns null.
            TDTO row = ReportAS.QueryReportSum(CreateDic(data), CurrentOperId, CurrentBranchNo,
                CurrentBranchTradeType, IsAreaLogin, CurrentAreaNo, out total, out time);
            if (row == null)
            {
                return null;
            }
            return new ReportSumDTO<TDTO> { row = row, total = total, time = time };
        }

        protected Dictionary<string, JToken> CreateDic(JObject data)
        {
            Dictionary<string, JToken> dictionary = new Dictionary<string, JToken>();
            if (data == null)
            {
                return dictionary;
            }
            foreach (var item in data.Properties())
            {
                // JObject property names are unique, so Add never meets a duplicate key here.
                dictionary.Add(item.Name, item.Value);
            }
            return dictionary;
        }
    }

    /// <summary>
    /// 分组报表控制器基类
    /// </summary>
    public class BaseGroupReportController<TDTO> : BaseReportController<TDTO> where TDTO : class, new()
    {
        public BaseGroupReportController(BaseGroupReportAppService<TDTO> appService)
            : base(appService)
        {
        }

        protected BaseGroupReportAppService<TDTO> GroupAS
        {
            // Exposes the constructor's service under its group-report type.
            get { return (BaseGroupReportAppService<TDTO>)BaseAS; }
        }
    }
}
