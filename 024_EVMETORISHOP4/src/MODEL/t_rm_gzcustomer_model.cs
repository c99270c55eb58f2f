/*
 * Holds one customer's name, contact, address and two spare columns, plus branch_no and
 * temp_cust_no, as plain strings in a serializable class with no base entity.
 */
using System;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// t_rm_gzcustomer_model: the columns the pages read and write.
    /// </summary>
    [Serializable]
    public class t_rm_gzcustomer_model
    {
        public string branch_no { get; set; }
        public string cust_addr { get; set; }
        public string cust_man { get; set; }
        public string cust_name { get; set; }
        public string cust_other1 { get; set; }
        public string cust_other2 { get; set; }
        public string cust_tel { get; set; }
        public string temp_cust_no { get; set; }
    }
}
