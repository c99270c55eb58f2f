/*
 * Stores one system setting as an id, a name and a value, all strings.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    ///<summary>
    /// 参数设定
    ///</summary>
    public class t_sys_parameters : BaseEntity
    {
        
        [Key]
        public string Sys_var_id
        {
            get;set;
        }

        public string Sys_var_name
        {
            get;set;
        }

        /// <summary>
        /// The value is stored as text whatever the setting, so a numeric setting such as 30 has to
        /// be parsed by the reader.
        /// </summary>
        public string Sys_var_value
        {
            get;set;
        }

    }
}
