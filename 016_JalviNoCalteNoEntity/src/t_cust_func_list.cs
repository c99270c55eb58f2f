/*
 * Names one function, by id and name, for a product id.
 */
namespace JalviNo.CalteNo.Entity
{
    public class t_cust_func_list : BaseEntity
    {
        public string Product_id { get; set; }
        public string Func_id { get; set; }
        public string Func_name { get; set; }
    }
}
