/*
 * Base class for sheet detail rows, keyed by flow_id, a database-generated identity with no
 * decimal places; row_id and sheet_no are plain data. Equality and hashing both use flow_id alone,
 * so the two agree for hash-based collections.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 单据明细基类
    /// </summary>
    public class BaseSheetDetail:BaseEntity
    {
        /// <summary>
        /// 行ID
        /// </summary>        
        [Precision(16,0)]
        [Key]
        [Column(Order=0)]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public decimal flow_id
        {
            get;
            set;
        }

        /// <summary>
        /// 行号
        /// </summary>
        [Precision(16,4)]
        public decimal? row_id { get; set; }

        /// <summary>
        /// 单据号
        /// </summary>
        public string sheet_no
        {
            get;
            set;
        }


        /// <summary>
        /// 对比方法
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // The as cast gives null for a null or non-detail argument, which falls through to
            // false; subclass instances can still match.
            BaseSheetDetail detail = obj as BaseSheetDetail;
            if (detail != null)
            {
                // Rows not yet given an identity keep decimal's default 0, so any two such rows
                // compare equal.
                if (detail.flow_id == this.flow_id)
                {
                    return true;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            return this.flow_id.GetHashCode();
        }
    }
}
