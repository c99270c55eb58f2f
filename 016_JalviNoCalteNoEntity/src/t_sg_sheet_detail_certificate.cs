/*
 * Certificate line of an sg sheet: certificate type, send_num and send_total as ints, and memo,
 * keyed by a database-generated ID read back after saving.
 */
using JalviNo.CalteNo.Common.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace JalviNo.CalteNo.Entity
{
  public class t_sg_sheet_detail_certificate:BaseEntity
    {
      [Key]
      [Precision(14, 0)]
      [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
      [Column(Order = 0)]
      public decimal ID { get; set; }
      public string sheet_no { get; set; }
      public string send_cert_type { get; set; }
      public int send_num { get; set; }
      public int send_total { get; set; }
      public string memo { get; set; }

    }
}
