/*
 * Pairs an operator id with a data type and data number.
 */
namespace JalviNo.CalteNo.Entity
{
    public class t_sys_oper_service_grant : BaseEntity
    {
        public string oper_id { get; set; }

        public string data_type { get; set; }

        public string data_no { get; set; }

    }
}
