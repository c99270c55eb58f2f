/*
 * Abstract base for communication detail rows; it only fixes flow_id as a database-generated
 * identity key with zero decimal places, mapped as the first key column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalviNo.CalteNo.Common.Attributes;
namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 通讯业务明细基类
    /// </summary>
    public abstract class CommunicationDetail:BaseEntity
    {
        /// <summary>
        ///行ID
        /// </summary>
        [Precision(16,0)]
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(Order=0)]
        public Decimal flow_id
        {
            set;get;
        }
    }
}
