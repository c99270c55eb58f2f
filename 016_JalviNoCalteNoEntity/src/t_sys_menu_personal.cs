using System;

using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_sys_menu_personal实体类
    /// </summary>
    public class t_sys_menu_personal : BaseEntity
    {


        #region Model

        /// <summary>
        /// 逻辑主键 
        /// </summary>		
        public int id { get; set; }

        /// <summary>
        /// 菜单编码
        /// </summary>		
        public string menu_id { get; set; }

        /// <summary>
        /// 序号
        /// </summary>		
        public int sort { get; set; }

        /// <summary>
        /// 操作人员
        /// </summary>		
        public string oper_id { get; set; }

        /// <summary>
        /// 操作平台 ERP和POS可能不一样
        /// </summary>		
        public string platform { get; set; }

        /// <summary>
        /// 操作日期
        /// </summary>		
        public DateTime oper_date { get; set; }

        #endregion Model

    }
}
