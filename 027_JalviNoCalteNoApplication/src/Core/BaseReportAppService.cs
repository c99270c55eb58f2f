using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace JalviNo.CalteNo.Application.Core
{
    /// <summary>
    /// 报表应用服务基类. A report overrides the queries it answers (SqlReportAppService runs them
    /// as SQL); the base itself has no data source, so it answers "no totals" and refuses the
    /// rest with an error the controller returns.
    /// </summary>
    public class BaseReportAppService<TDTO> : BaseAppService where TDTO : class, new()
    {
        /// <summary>
        /// Rows fromNo..toNo (1-based, inclusive) of the report under the filters in dic.
        /// </summary>
        public virtual List<TDTO> Query(int fromNo, int toNo, string sort, bool sortType, Dictionary<string, JToken> dic,
            string operId, string branchNo, string tradeType, bool isArea, string areaNo, DateTime? sumTime)
        {
            throw new NotSupportedException(string.Format("报表[{0}]没有查询来源", typeof(TDTO).Name));
        }

        /// <summary>
        /// The totals row, the row count and the time the totals were built; null when none.
        /// </summary>
        public virtual TDTO QueryReportSum(Dictionary<string, JToken> dic, string operId, string branchNo, string tradeType,
            bool isArea, string areaNo, out int total, out DateTime? time)
        {
            total = 0;
            time = null;
            return null;
        }

        public virtual bool CreateReportSum(Dictionary<string, JToken> dic, string operId, string branchNo, string tradeType,
            bool isArea, string areaNo, out string message)
        {
            message = string.Format("报表[{0}]没有合计", typeof(TDTO).Name);
            return false;
        }

        /// <summary>
        /// 导出: every row of the report written to a file; returns its path.
        /// </summary>
        public virtual string Export(string sort, bool sortType, Dictionary<string, JToken> dic, string operId,
            string branchNo, string tradeType, bool isArea, string areaNo)
        {
            List<TDTO> list = Query(1, int.MaxValue, sort, sortType, dic, operId, branchNo, tradeType, isArea, areaNo, null);
            return ExportTable(ToDataTable(list), typeof(TDTO).Name);
        }
    }

    /// <summary>
    /// 分组报表应用服务基类
    /// </summary>
    public abstract class BaseGroupReportAppService<TDTO> : SqlReportAppService<TDTO> where TDTO : class, new()
    {
    }

    /// <summary>
    /// 图表应用服务基类
    /// </summary>
    public class BaseChartAppService<TDTO> : BaseAppService where TDTO : BaseChartDTO
    {
        public virtual List<TDTO> Query(Dictionary<string, JToken> dic, string operId, string branchNo, string tradeType,
            bool isArea, string areaNo, DateTime? dayTime)
        {
            throw new NotSupportedException(string.Format("图表[{0}]没有查询来源", typeof(TDTO).Name));
        }
    }
}
