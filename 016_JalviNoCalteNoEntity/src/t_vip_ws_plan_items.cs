/*
 * Data-only entity that pairs a project number with a project name; it holds no logic and derives
 * from BaseEntity.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    public class t_vip_ws_plan_items : BaseEntity
    {
        /// <summary>
        /// 项目编号 
        /// </summary>
        public string project_no { get; set; }

        /// <summary>
        /// 项目名称 
        /// </summary>
        public string project_name { get; set; }
    }
}
