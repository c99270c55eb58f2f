/*
 * Links a stored-value scheme's server_no to a branch, with a selection flag. flow_id is generated
 * by the database and tagged Precision(16, 0), but unlike most tables here it has no [Key]
 * attribute.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using JalviNo.CalteNo.Common.Attributes;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_vip_storedinfo_branch实体类
    /// </summary>
    public class t_rm_vip_storedinfo_branch: BaseEntity
    {

        #region Model
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
        [Precision(16, 0)]
        public decimal flow_id { get; set; }

         /// <summary>
        /// 方案编号
        /// </summary>		
        public string server_no { get; set; }

        /// <summary>
        /// 个别化编号
        /// </summary>		
        public string branch_no { get; set; }
        /// <summary>
        /// 选择标志
        /// </summary>		
        public string flag { get; set; }
        #endregion Model
    }
}
