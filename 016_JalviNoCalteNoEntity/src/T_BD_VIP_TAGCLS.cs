/*
 * Entity for a VIP tag class, holding its id, name and memo on top of BaseEntity.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace JalviNo.CalteNo.Entity
{
    public class t_bd_vip_tagcls : BaseEntity
    {

        public string tagcls_id { get; set; }
        public string tagcls_name { get; set; }
        public string tagcls_memo { get; set; }
    }
}
