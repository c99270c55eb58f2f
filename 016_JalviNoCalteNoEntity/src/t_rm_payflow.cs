/*
 * Holds one t_rm_payflow row on BaseEntity, keyed by a database-generated com_no. Its amounts are
 * nullable decimals and most of its identifiers are strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
	public class t_rm_payflow:BaseEntity
	{
		 /// <summary>
		 /// Key plus DatabaseGenerated(Identity) make com_no the primary key, with its value
		 /// assigned by the database on insert. flow_no and flow_id are ordinary properties, not
		 /// part of the key.
		 /// </summary>
		 [Key]
		 [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		 public decimal com_no{get;set;}
        public string flow_no { get; set; }
        /// <summary>
        /// flow_id is a non-nullable decimal and reads 0 when unset.
        /// </summary>
        public decimal flow_id{get;set;}
		 public string branch_no{get;set;}
		 public string sell_way{get;set;}
		 public decimal? sale_amount{get;set;}
		 public string pay_way{get;set;}
		 public string pay_card{get;set;}
		 public string coin_no{get;set;}
		 /// <summary>
		 /// coin_rate and pay_amount are stored side by side; this class performs no conversion
		 /// between them.
		 /// </summary>
		 public decimal? coin_rate{get;set;}
		 public decimal? pay_amount{get;set;}
		 public string card_id{get;set;}
		 public string card_no{get;set;}
		 public DateTime? oper_date{get;set;}
		 public string oper_id{get;set;}
		 public string counter_no{get;set;}
		 public string sale_man{get;set;}
		 public string cashier_no{get;set;}
		 public string memo{get;set;}
		 public string voucher_no{get;set;}
		 public string shift_no{get;set;}
		 public string pay_flag{get;set;}
		 public string com_flag{get;set;}
	}
}
