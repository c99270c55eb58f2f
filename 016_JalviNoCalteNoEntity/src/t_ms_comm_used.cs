/*
 * A stored message with an int id, a title, content and a mess_type string, built on BaseEntity.
 */
namespace JalviNo.CalteNo.Entity
{
    public class t_ms_comm_used : BaseEntity
    {
        public int id { get; set; }
        public string mess_title { get; set; }
        public string mess_content { get; set; }
        public string mess_type { get; set; }
    }
}
