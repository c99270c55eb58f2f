/*
 * Extra data tied to a sheet by sheet_no and s_branch_no, with three free strings and three
 * decimals; the decimals are non-nullable, so unset ones read as 0.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
namespace JalviNo.CalteNo.Entity
{
   public class t_im_sheet_master_extend:BaseEntity
    {
       public string sheet_no { get; set; }
       public string s_branch_no { get; set; }
       public string other1 { get; set; }
       public string other2 { get; set; }
       public string other3 { get; set; }
       public decimal num1 { get; set; }
       public decimal num2 { get; set; }
       public decimal num3 { get; set; }
    }
}
