/*
 * Holds one row of a member ordering setup: flow and sort numbers, a code and a name, an operator
 * with its values, and the nullable numbers up_num, cycle_num and orderby_type.
 */
namespace JalviNo.CalteNo.Entity
{ 
    /// <summary>
    /// VIP会员优惠排序表实体
    /// </summary>
    public class t_rm_vip_orderby_set : BaseEntity
    {
        #region Model
		
		
		
        public long? flow_id { get; set; }
        public long? sort_no { get; set; }
        public string orderby_no { get; set; }
        public string orderby_name { get; set; }
        /// <summary>
        /// The @ prefix lets the C# keyword operator serve as an identifier; the property's actual
        /// name is operator.
        /// </summary>
        public string @operator { get; set; }
        public string orderby_values { get; set; }
        public decimal? up_num { get; set; }
        public decimal? cycle_num { get; set; }
        /// <summary>
        /// 0-个数1－期数
        /// </summary>
        public decimal? orderby_type { get; set; }

   
		#endregion Model

    }
}
