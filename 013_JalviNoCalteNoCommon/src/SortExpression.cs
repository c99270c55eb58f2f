/*
 * One sort term: the column or expression to order by, and whether the order is ascending.
 */
namespace JalviNo.CalteNo.Common
{
    public class SortExpression
    {
        public bool asc { get; set; }

        /// <summary>
        /// 这个字段以指定数据视图里的为准，比如：p.is_order，d.dept_type等
        /// </summary>
        public string orderBy { get; set; }
    }
}
