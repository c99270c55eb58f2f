/*
 * A rejected-item row holding a row number, an item code and a reason, plus two property
 * attributes. One attribute gives a property its Excel column name and the other its column
 * position, and each only stores its value and exposes it read-only. By ColumnOrder the row number
 * is column 0, the item code 1 and the reason 2.
 */
namespace JalviNo.CalteNo.Common
{
    public class InvalidItemDTO
    {
        public InvalidItemDTO(string itemNo, int invalidNum, string remark)
        {
            this.item_no = itemNo;
            this.invalid_num = invalidNum;
            this.remark = remark;
        }

        [ColumnName("行号")]
        [ColumnOrder(0)]
        public int invalid_num { get; set; }

        [ColumnName("商品编码")]
        [ColumnOrder(1)]
        public string item_no { get; set; }

        [ColumnName("原因")]
        [ColumnOrder(2)]
        public string remark { get; set; }

        /// <summary>
        /// test carries neither attribute and is not set by the constructor, so it stays null
        /// unless assigned.
        /// </summary>
        public string test { get; set; }
    }

    /// <summary>
    /// 用来标注一个属性在EXCEL中显示的列名
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ColumnNameAttribute : System.Attribute
    {
        private readonly string name;

        /// <summary>
        /// AllowMultiple = false limits each property to one name, and Inherited = true lets an
        /// overriding property keep it.
        /// </summary>
        public ColumnNameAttribute(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }
    }

    /// <summary>
    /// 用來標注屬性在EXCEL中的列名順序
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class ColumnOrderAttribute : System.Attribute
    {
        private readonly int orderNum;

        public ColumnOrderAttribute(int orderNum)
        {
            this.orderNum = orderNum;
        }

        public int OrderNum
        {
            get { return orderNum; }
        }
    }
}
