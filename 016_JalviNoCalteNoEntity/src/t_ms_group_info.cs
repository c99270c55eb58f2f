/*
 * Describes one group by group_no and group_name, with a type_flag and memo, built on BaseEntity.
 */
namespace JalviNo.CalteNo.Entity
{
    public class t_ms_group_info : BaseEntity
    {
        public string group_no { get; set; }
        public string group_name { get; set; }
        public string type_flag { get; set; }
        public string memo { get; set; }
    }
}
