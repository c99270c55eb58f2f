using System.Collections.Generic;
using System.Data;

namespace JalviNo.CalteNo.Common
{
    public class SqlScript
    {
        /// <summary>
        /// 结果类型
        /// </summary>
        public string ResultType { get; set; }

        /// <summary>
        /// SQL脚本
        /// </summary>
        public string Sql { get; set; }

        /// <summary>
        /// SQL处理类型
        /// </summary>
        public CommandType CommandType { get; set; }

        /// <summary>
        /// SQL参数
        /// </summary>
        public List<ScriptParameter> Parameters { get; set; }
        /// <summary>
        /// 执行超时
        /// </summary>
        public int CommandTimeout { get; set; }
    }
}
