/*
 * Stores one service appointment for a member card at a branch, keyed by the string v_guid. The
 * appointment day is a DateTime, but begin_date and end_date are plain strings, so comparing time
 * slots means parsing them first. Checking, cancelling and arrival each pair a nullable date with
 * an operator id.
 */
using System;

using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// t_rm_vip_appointment实体类
    /// </summary>
    public class t_rm_vip_appointment : BaseEntity
    {
        #region Model
		
		[Key]
		
		public string v_guid  { get; set; }
		
		public string branch_no  { get; set; }
		
		public string card_id  { get; set; }
		
		public string service_id  { get; set; }
		
		public DateTime appointment_date  { get; set; }
		
		public string begin_date  { get; set; }
		
		public string end_date  { get; set; }
		
		public DateTime oper_date  { get; set; }
		
		public string oper_id  { get; set; }
		
		public DateTime? check_date  { get; set; }
		
		public string check_oper_id  { get; set; }
		
		public DateTime? cancel_date  { get; set; }
		
		public string cancel_oper_id  { get; set; }
		
		public DateTime? arrive_date  { get; set; }
		
		public string arrive_oper_id  { get; set; }
		
		public string memo  { get; set; }

        /// <summary>
        /// Typed as ApponintmentStatusEnum and not nullable, so a row whose status was never set
        /// holds the enum's zero value.
        /// </summary>
        public ApponintmentStatusEnum appointment_status { get; set; }

        public string server_no { get; set; }
        public string technician_no { get; set; }



		#endregion Model
	}
}
