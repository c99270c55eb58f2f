/*
 * plus line of an sg sheet naming a plus_no with a memo, keyed by an ID the database assigns on
 * insert and Entity Framework reads back.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
namespace JalviNo.CalteNo.Entity
{
    public class t_sg_sheet_detail_plus : BaseEntity
    {
        [Key]
        [Precision(14, 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(Order = 0)]
        public decimal ID { get; set; }
        public string sheet_no { get; set; }
        public string plus_no { get; set; }
        public string memo { get; set; }
    }
}
