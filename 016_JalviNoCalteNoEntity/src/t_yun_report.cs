using System;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 报表设置基础设置
    /// </summary>
    public class t_yun_report : BaseEntity
    {       
        /// <summary>报表Id</summary>
        public string Id { get; set; }
        /// <summary>报表标题</summary>
        public string Title { get; set; }
        /// <summary>报表编码</summary>
        public string Code { get; set; }
        /// <summary>报表分类编码，条线分类编码或菜单编码</summary>
        public string TypeNo { get; set; }
        /// <summary>报表查询名称</summary>
        public string QueryName { get; set; }
        /// <summary>报表类型</summary>
        public int QueryType { get; set; }
        /// <summary>默认排序列名</summary>
        public string DefaultSort { get; set; }
        /// <summary>默认排序方式</summary>
        public string SortOrder { get; set; }
        /// <summary>报表描述</summary>
        public string Desc { get; set; }        
        /// <summary>
        /// 创作人姓名
        /// </summary>
        public string Author { get; set; }
        /// <summary>
        /// 发布版本
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// 所需版本
        /// </summary>
        public string RequiredVer { get; set; }
        /// <summary>
        /// 菜单ID
        /// </summary>
         public string MenuId { get; set; }
    }   
}
