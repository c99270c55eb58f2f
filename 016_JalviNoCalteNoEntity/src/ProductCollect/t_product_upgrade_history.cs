/*
 * Records one product upgrade: software and product, customer, client and branch counts, target
 * version, start and end times, and result.
 */
using JalviNo.CalteNo.Entity;
using System;
namespace JalviNo.CalteNo.Entity.ProductCollect
{
    public class t_product_upgrade_history : BaseEntity
    {
        public Decimal flow_id { get; set; }

        public string soft_no { get; set; }

        public int product_id { get; set; }

        public string customer { get; set; }

        public int client_number { get; set; }

        public int branch_number { get; set; }

        public string upgrade_ver { get; set; }

        public DateTime start_time { get; set; }

        /// <summary>
        /// Nullable, unlike start_time, so it may stay null while start_time always holds a value.
        /// </summary>
        public DateTime? complete_time { get; set; }

        public string upgrade_result { get; set; }

        public string upload_flag { get; set; }


     }
}
