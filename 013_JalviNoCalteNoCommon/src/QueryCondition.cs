namespace JalviNo.CalteNo.Common
{
    /// <summary>
    ///     查询条件实体类,用于LINQ动态构建查询
    /// </summary>
    public class QueryCondition
    {
        /// <summary>
        ///     Linq查询条件中的字段名
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        ///     Linq查询条件中的值，规则见 Op 属性说明
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        ///     查询条件的比较类型，该类型和 Value 属性共同决定了条件语句的构成规则，
        ///     如 Op=ComparisionOperaotrs.GreaterThan, Value=5 则条件语句为：
        ///     "field > 5"
        /// </summary>
        public ComparisionOperator Op { get; set; }

        /// <summary>
        ///     创建 startswith 操作类型的条件
        /// </summary>
        /// <param name="field"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static QueryCondition StartsWith(string field, object val)
        {
            // Text operators only work against string properties. Where throws for any other type.
            return new QueryCondition(ComparisionOperator.StartsWith, field, val);
        }

        /// <summary>
        ///     创建 Endswith 类型的查询条件
        /// </summary>
        /// <param name="field"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static QueryCondition EndsWith(string field, object val)
        {
            return new QueryCondition(ComparisionOperator.EndsWith, field, val);
        }

        /// <summary>
        ///     创建条件语句为 contains 类型的查询条件
        /// </summary>
        /// <param name="field"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static QueryCondition Contains(string field, object val)
        {
            return new QueryCondition(ComparisionOperator.Contains, field, val);
        }

        /// <summary>
        /// This is the only constructor. Newtonsoft.Json deserializes through it by matching the
        /// op, field and value parameters to the JSON properties.
        /// </summary>
        public QueryCondition(ComparisionOperator op, string field, object value)
        {
            Op = op;
            Field = field;
            Value = value;
        }
    }
}
