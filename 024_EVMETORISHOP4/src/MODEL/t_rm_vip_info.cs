/*
 * Extends the shared member entity with the columns the pages read, write and send through the
 * services. Every numeric and date column here is nullable, so a value absent from a query stays
 * null rather than becoming 0 or DateTime.MinValue. VipRechargeSaveRequest carries this type in
 * its model property.
 */
using System;
using System.Collections.Generic;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_vip_info: the table's entity with the columns the pages use beyond it.
    /// </summary>
    // an XML type name of its own: the SOAP services carry the entity and WEBSERVICE.Model.t_rm_vip_info, which share the name
    [System.Xml.Serialization.XmlType("t_rm_vip_info_model")]
    public class t_rm_vip_info : JalviNo.CalteNo.Entity.t_rm_vip_info
    {
        public string AccingFlag { get; set; }
        public string branch_name { get; set; }
        public string branch_no { get; set; }
        public decimal? consum_amt { get; set; }
        public string father_card { get; set; }
        public string memo { get; set; }
        /// <summary>
        /// The _hidden strings are properties separate from their counterparts, so setting vip_tel
        /// does not touch vip_tel_hidden, and the reverse.
        /// </summary>
        public string mobile_hidden { get; set; }
        public DateTime? modify_date { get; set; }
        public string modify_oper { get; set; }
        /// <summary>
        /// now_acc_num and use_num are nullable; treat null as no value, not as zero, before adding
        /// to them.
        /// </summary>
        public decimal? now_acc_num { get; set; }
        public DateTime? oper_date { get; set; }
        public string oper_id { get; set; }
        public string OperName { get; set; }
        public string pass { get; set; }
        public string sale_name { get; set; }
        public DateTime? sav_end_date { get; set; }
        public DateTime? sav_start_date { get; set; }
        public decimal? save_amt { get; set; }
        public string SavingFlag { get; set; }
        public string social_id { get; set; }
        public string Type_Name { get; set; }
        public int? use_num { get; set; }
        public DateTime? vip_date { get; set; }
        public string vip_email { get; set; }
        public DateTime? vip_end_date { get; set; }
        public string vip_name_hidden { get; set; }
        public DateTime? vip_start_date { get; set; }
        public string vip_tel { get; set; }
        public string vip_tel_hidden { get; set; }
        public string vip_zjm { get; set; }
        public string vip_sex { get; set; }
        public string vip_add { get; set; }
        public decimal? vip_tax { get; set; }
        /// <summary>
        /// consum_count is a nullable decimal here but an int in t_rm_vip_storedinfo, so copying
        /// between the two needs a null check and a conversion.
        /// </summary>
        public decimal? consum_count { get; set; }
        public string marriage { get; set; }
        public string homeplace { get; set; }
        public string reg_place { get; set; }
        public string live_place { get; set; }
        public string company { get; set; }
        public string duty { get; set; }
        public string degree { get; set; }
        public string favor { get; set; }
        public string openid { get; set; }
        public string other3 { get; set; }
    }
}
