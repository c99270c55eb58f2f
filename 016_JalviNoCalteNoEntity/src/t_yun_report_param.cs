using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 报表查询参数
    /// </summary>
    public class t_yun_report_param
    {
        /// <summary>报表Id</summary>
        public string ReportId { get; set; }
        /// <summary>参数名</summary>
        public string Name { get; set; }
        /// <summary>参数说明</summary>
        public string Desc { get; set; }
        /// <summary>参数类型，1=int,2=decimal,3=string,4=DateTime</summary>
        public string DataType { get; set; }
        /// <summary>是否用户输入</summary>
        public bool IsUserInput { get; set; }
    }
}
