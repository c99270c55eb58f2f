/*
 * supcyclecost sheet header on BaseSheetMaster with supcust_no, dates, status fields and
 * sheet_amt, plus three properties kept only in memory.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
namespace JalviNo.CalteNo.Entity
{
    public class  t_fm_supcyclecost_master:BaseSheetMaster
    {
      public string supcust_no { get; set; }
      public DateTime? start_date { get; set; }
      public DateTime? end_date { get; set; }
      public string sheet_status { get; set; }
      public string approve_flag { get; set; }
      public DateTime? work_date { get; set; }
      public string confirm_man { get; set; }

      /// <summary>
      /// Public backing field for audit_status; new instances start with "0", and assigning the
      /// property replaces it, null included.
      /// </summary>
      public string _audit_status = "0";
      public string audit_status 
      { 
          get { return _audit_status; } 
          set { _audit_status = value; }
      }

      public decimal? sheet_amt { get; set; }

      /// <summary>
      /// Entity Framework neither loads nor saves this, so it lives only on the object.
      /// </summary>
      [NotMapped]
      public string trans_no { get; set; }

      [NotMapped]
      public byte[] time_stamp { get; set; }
      
      [NotMapped]
      public string branch_list { get; set; }
    }
}
