/*
 * Data-only entity whose rows pair a plan number with a project number, both plain strings with no
 * validation or logic.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    public class t_vip_ws_plan_project : BaseEntity
    {
        /// <summary>
        /// 计划编号
        /// </summary>
        public string plan_no { get; set; }
        /// <summary>
        /// 项目编号 
        /// </summary>
        public string project_no { get; set; }
    }
}
