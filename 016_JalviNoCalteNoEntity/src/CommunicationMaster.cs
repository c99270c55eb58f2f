using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;
namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 通讯业务主表基类
    /// </summary>
    public abstract class CommunicationMaster : BaseEntity
    {
        /// <summary>
        /// 业务单据的主键 一般为sheet_no  可以重写
        /// </summary>
        public abstract String primary_key
        {
            // Abstract and read-only: each derived master must say which value is its key, since
            // this base declares no key column.
            get;
        }
       
        /// <summary>
        ///审核状态
        /// </summary>
        public String approve_flag
        {
            set;get;
        }

        /// <summary>
        ///业务日期
        /// </summary>
        public DateTime? oper_date
        {
            set;get;
        }
       
        /// <summary>
        ///操作员工号
        /// </summary>
        public String oper_man
        {
            // Named oper_man here, where BaseSheetMaster uses oper_id.
            set;get;
        }

        /// <summary>
        ///审核日期
        /// </summary>
        public DateTime?  confirm_date
        {
            set;get;
        }

        /// <summary>
        ///经办人
        /// </summary>
        public String confirm_man
        {
            set;get;
        }
    }
}
