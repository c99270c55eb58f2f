/*
 * VIP contract entry holding a flow number, a flow memo and a general memo.
 */
using System.ComponentModel.DataAnnotations;
namespace JalviNo.CalteNo.Entity
{
    public class t_rm_vip_contract:BaseEntity
    {
        public string flow_no { get; set; }
        public string flow_memo { get; set; }
        public string memo { get; set; }
    }

}
