/*
 * Definition of one POS setting: variable id, current and default values, description, type and
 * enum text, group code and description, save mode, ini type, sort order and remark.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
  public class t_sys_pos_setting: BaseEntity
    {
        /// <summary>
        /// long id with no key or identity attribute here; same type as setting_id in
        /// t_sys_pos_setting_value.
        /// </summary>
        public long id { get; set; }
        public string sys_var_id { get; set; }
        public string sys_var_value { get; set; }
        public string sys_var_desc { get; set; }
        public string sys_var_default { get; set; }
        public string sys_var_type { get; set; }
        public string sys_var_enum { get; set; }
        public string sys_var_group_code { get; set; }
        public string sys_var_group_desc { get; set; }
        public string save_mode { get; set; }
        public string ini_type { get; set; }
        /// <summary>
        /// Nullable, so a setting may have no sort value.
        /// </summary>
        public int? sort { get; set; }
        public string remark { get; set; }
    }
}
