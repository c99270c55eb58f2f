using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_sys_customize_grant实体类
    /// </summary>
    public class t_sys_customize_grant : BaseEntity
    {
        #region Model

        /// <summary>
        /// 角色id
        /// </summary>		
        public string role_id { get; set; }

        /// <summary>
        /// 菜单编码
        /// </summary>		
        public string menu_id { get; set; }

        /// <summary>
        /// 查看自定义的权限 0可见1不可见 默认0
        /// </summary>		
        public string grant0 { get; set; }

        #endregion Model

    }
}
