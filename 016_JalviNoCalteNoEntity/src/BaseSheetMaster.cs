/*
 * Base class for sheet headers keyed by sheet_no, with operation date, operator, branch flag,
 * memo, trans_no, a Timestamp-attributed row version and a print count. Equals and GetHashCode use
 * only sheet_no, so two header objects with the same number count as one in sets and dictionaries.
 */
using JalviNo.CalteNo.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 单据基类
    /// </summary>
    public class BaseSheetMaster : BaseEntity
    {
        /// <summary>
        /// 单据号
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public string sheet_no { get; set; }

        /// <summary>
        /// 业务日期
        /// </summary>
        public DateTime? oper_date { get; set; }

        /// <summary>
        /// 操作员工号
        /// </summary>
        public string oper_id { get; set; }

        /// <summary>
        /// 是否分店
        /// </summary>
        public string branch_flag { get; set; }

        public string memo { get; set; }
        
        public string trans_no { get; set; }

        /// <summary>
        /// 时间戳
        /// </summary>
        [Timestamp]
        public byte[] time_stamp { get; set; }

        /// <summary>
        /// 打印次数
        /// </summary>
        private int? _printNum = 0;
        /// <summary>
        /// 打印次数
        /// </summary>
        public int? print_num
        {
            // The backing field starts at 0, so print_num reads 0, not null, until something
            // assigns it.
            get { return _printNum; }
            set { _printNum = value; }
        }

        public override bool Equals(object obj)
        {
            BaseSheetMaster master = obj as BaseSheetMaster;
            if (master != null)
            {
                // String equality compares by value; two headers whose sheet_no are both null also
                // compare equal.
                if (master.sheet_no == this.sheet_no)
                {
                    return true;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Null hashes to 0, consistent with Equals matching two null numbers.
            return this.sheet_no == null ? 0 : this.sheet_no.GetHashCode();
        }
    }
}
