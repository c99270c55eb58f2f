/*
 * Extends the shared gift certificate entity with further columns the pages need, and carries no
 * [Serializable], unlike the plain request classes.
 */
using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_giftcert_baseinfo: the table's entity with the columns the pages use beyond it.
    /// </summary>
    public class t_rm_giftcert_baseinfo : JalviNo.CalteNo.Entity.t_rm_giftcert_baseinfo
    {
        public string cert_clsno { get; set; }
        /// <summary>
        /// consume_num is a plain int that reads 0 when unset, while dis_amt is nullable, so a
        /// missing discount stays null.
        /// </summary>
        public int consume_num { get; set; }
        public decimal? dis_amt { get; set; }
        public string double_use { get; set; }
        public string iorgi_flag { get; set; }
        public string limit_goods { get; set; }
        public string limit_server { get; set; }
        public string limit_servertype { get; set; }
        public string not_giftflag { get; set; }
        public string not_promotion_item { get; set; }
        public string not_spec_item { get; set; }
        public string only_plus_use { get; set; }
        public string vipsale_ispv { get; set; }
    }
}
