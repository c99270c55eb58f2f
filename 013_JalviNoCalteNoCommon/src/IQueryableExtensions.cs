/*
 * Builds LINQ filters and sort orders at run time from property names given as strings, so callers
 * can filter and sort an IQueryable without writing typed lambdas. BuildCondition reads a JSON
 * "filterParams" array, turns each entry into a QueryCondition with a value converted to the
 * property's type, and passes each to Where. Where resolves the property case-insensitively and
 * wraps one comparison in a lambda. SetQueryableOrder builds OrderBy and optional ThenBy calls as
 * expression trees and hands them to the query's provider.
 */
#region using

using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#endregion

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    ///     IQueryable的扩展方法类，用于IQueryable的相关扩展功能
    /// </summary>
    public static class IQueryableExtensions
    {
        /// <summary>
        ///     基于QueryCondition的动态查询外部扩展方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query">原始IQueryable</param>
        /// <param name="condition">单个QueryCondition条件</param>
        /// <returns>IQueryable</returns>
        public static IQueryable<T> Where<T>(this IQueryable<T> query, QueryCondition condition)
        {
            // A missing condition, value or field name is not an error; the query comes back
            // unfiltered.
            if (condition == null || condition.Value == null || string.IsNullOrEmpty(condition.Field))
            {
                return query;
            }

            // IgnoreCase lets a field name such as "name" match a property "Name".
            var property = typeof (T).GetProperty(condition.Field,
                BindingFlags.Public |
                BindingFlags.Instance |
                BindingFlags.IgnoreCase);

            if (property == null)
            {
                // Unlike BuildCondition, which skips unknown fields, this path throws for a field
                // that is not a public instance property of T.
                throw new InvalidOperationException(String.Format("查询对象中不存在过滤字段：{0}", condition.Field));
            }


            // Builds the body t => t.Prop, comparing against condition.Value embedded as a
            // constant of its runtime type.
            var pe = Expression.Parameter(typeof (T), "t");
            var constant = Expression.Constant(condition.Value);
            Expression me = Expression.MakeMemberAccess(pe, property);

            // For Nullable<X> properties the comparison goes through .Value, so the constant must
            // be an X. An int? property compared with 5 yields t.Prop.Value == 5.
            if (property.PropertyType.IsGenericType &&
                property.PropertyType.GetGenericTypeDefinition() == typeof (Nullable<>))
            {
                var propertyInfo = property.PropertyType.GetProperty("Value");
                me = Expression.MakeMemberAccess(me, propertyInfo);
            }
            Expression<Func<T, bool>> lambda = null;

            // Expression.Equal and the other comparisons need the constant's runtime type to fit
            // the member type. BuildCondition converts the JSON value before calling here for that
            // reason.
            switch (condition.Op)
            {
                case ComparisionOperator.Equal:
                    lambda = Expression.Lambda<Func<T, bool>>(Expression.Equal(me, constant), pe);
                    break;
                case ComparisionOperator.NotEqual:
                    lambda = Expression.Lambda<Func<T, bool>>(Expression.NotEqual(me, constant), pe);
                    break;
                case ComparisionOperator.GreaterThan:
                    lambda = Expression.Lambda<Func<T, bool>>(Expression.GreaterThan(me, constant), pe);
                    break;
                case ComparisionOperator.GreaterEqual:
                    lambda = Expression.Lambda<Func<T, bool>>(Expression.GreaterThanOrEqual(me, constant), pe);
                    break;
                case ComparisionOperator.LessThan:
                    lambda = Expression.Lambda<Func<T, bool>>(Expression.LessThan(me, constant), pe);
                    break;
                case ComparisionOperator.LessEqual:
                    lambda = Expression.Lambda<Func<T, bool>>(Expression.LessThanOrEqual(me, constant), pe);
                    break;
                case ComparisionOperator.StartsWith:
                case ComparisionOperator.EndsWith:
                case ComparisionOperator.Contains:
                    if (property.PropertyType != typeof (string))
                    {
                        throw new InvalidOperationException("EndsWith/StartsWith/Contains操作只能针对字符串类型！");
                    }
                    // The enum member's name is used as the method name, so StartsWith, EndsWith
                    // and Contains map to the string overloads that take one string argument.
                    var method = typeof (string).GetMethod(condition.Op.ToString(), new[] {typeof (string)});
                    var methodExp = Expression.Call(me, method, constant);
                    lambda = Expression.Lambda<Func<T, bool>>(methodExp, pe);
                    break;
            }

            // An Op that none of the cases handle leaves lambda null, and the query is returned
            // without a filter.
            if (lambda == null)
            {
                return query;
            }

            query = query.Where(lambda);

            return query;
        }

        /// <summary>
        ///     基于JSON动态查询外部扩展方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query">原始IQueryable</param>
        /// <param name="object">JSON对象</param>
        /// <returns>IQueryable</returns>
        public static IQueryable<T> BuildCondition<T>(this IQueryable<T> query, JObject @object)
        {
            // The JObject indexer yields null when the key is absent, so a payload without
            // "filterParams" applies no filter.
            if (@object["filterParams"] == null)
            {
                return query;
            }

            //带索引的Json数据字段名
            var jArray = @object["filterParams"] as JArray;

            // Each accepted entry adds another Where, so all conditions are combined with AND.
            foreach (JToken t in jArray)
            {
                // Entries without a "Value" key are ignored.
                if (t["Value"] == null) continue;
                var filedName = t["Field"].ToObject<string>();
                //实体属性
                var info = typeof(T).GetProperty(filedName,
                    BindingFlags.Public |
                    BindingFlags.Instance |
                    BindingFlags.IgnoreCase);

                // Fields that do not name a public property of T are skipped silently.
                if (info == null) continue;

                var newCondition = t.ToObject<QueryCondition>();

                var type = info.PropertyType;

                //如果是可空类型，则取可空类型的第一个参数
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    // Unwraps Nullable<X> to X, so the JSON value is converted to the plain type
                    // that Where compares against after reading .Value.
                    type = type.GetGenericArguments().FirstOrDefault();
                }

                //为查询条件条件赋值真实值，而非字符串
                newCondition.Value = t["Value"].ToObject(type);


                //如果是字符串类型，则需要判断其值是否为空
                if (type == typeof (string) && string.IsNullOrEmpty(Convert.ToString(newCondition.Value)))
                {
                    // An empty string value means the filter is unset, so no condition is added.
                    continue;
                }

                query = query.Where(newCondition);
            }

            return query;
        }

        /// <summary>
        ///     基于多字段排序的外部扩展方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query">原始IQueryable</param>
        /// <param name="sort">First排序字段</param>
        /// <param name="order">First排序方向</param>
        /// <param name="sort2">Second排序字段</param>
        /// <param name="order2">Second排序方向</param>
        /// <returns>IQueryable</returns>
        public static IQueryable<T> SetQueryableOrder<T>(this IQueryable<T> query,
            string sort,
            string order,
            string sort2 = "",
            string order2 = "")
        {
            // Only "asc" in any letter case counts as ascending. Null, empty or "desc" all give
            // descending. With the default sort2 of "" no second ordering is applied, so the
            // descending default of order2 has no effect.
            return
                SetQueryableOrder(
                    query,
                    sort,
                    string.Equals(order, "asc", StringComparison.CurrentCultureIgnoreCase),
                    sort2,
                    string.Equals(order2, "asc", StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        ///     基于多字段排序的外部扩展方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query">原始IQueryable</param>
        /// <param name="sort">First排序字段</param>
        /// <param name="asc">First排序方向：asc=true,desc=false</param>
        /// <param name="sort2">Second排序字段</param>
        /// <param name="asc2">Second排序方向：asc=true,desc=false</param>
        /// <returns>IQueryable</returns>
        public static IQueryable<T> SetQueryableOrder<T>(this IQueryable<T> query,
            string sort,
            bool asc,
            string sort2 = "",
            bool asc2 = true)
        {
            // Unlike Where, an empty primary sort field throws instead of returning the query
            // unchanged.
            if (string.IsNullOrEmpty(sort))
            {
                throw new Exception("必须指定排序字段!");
            }

            //仅允许传入有效排序字段
            var firstSort = typeof (T).GetProperty(sort, BindingFlags.Public |
                                                         BindingFlags.Instance |
                                                         BindingFlags.IgnoreCase);
            if (firstSort == null)
            {
                throw new Exception("查询对象中不存在排序字段" + sort + "！");
            }
            //表达式目录树，封装lamada表达式
            var arg = Expression.Parameter(typeof (T), "t");  //参数

            Expression property = arg; //表达式主体

            //如果属性是可空型，那么需要提出属性的Value属性
            if (Nullable.GetUnderlyingType(property.Type) != null)
            {
                property = Expression.Property(property, "Value");
            }

            property = Expression.MakeMemberAccess(property, firstSort);
            // This lambda is untyped, so its key type, property.Type, is passed explicitly below
            // as the second generic argument of Queryable.OrderBy.
            var orderByExpression = Expression.Lambda(property, new[] {arg}); //连接表达式生成委托

            // The call is written into the query's expression tree instead of being invoked
            // directly, so a provider can translate the ordering.
            string orderMethod = asc ? "OrderBy" : "OrderByDescending";

            //由query.Provider生成一个查询，query.Provider 是 query的查询的数据源提供者（当集合实现Ienumerbale的时候，集合本身就成为可枚举查询的数据源提供者）
            //Expression.Call：Call Queryable.OrderBy/Queryable.OrderByDescending，然后传入相应的参数，
            //Expression.Quote()：引用自 OrderByExpression即上面构建的lamabda表达式委托
            query = query.Provider.CreateQuery<T>(
               Expression.Call(
                   typeof(Queryable),
                   orderMethod,
                   new[] { typeof(T), property.Type },
                   query.Expression,
                   Expression.Quote(orderByExpression)));

            // ThenBy/ThenByDescending needs an IOrderedQueryable<T> source. query.Expression has
            // that type here because it is the OrderBy call just built, so the second ordering
            // must come after the first.
            if (!string.IsNullOrEmpty(sort2))
            {
                //检验并获取第二排序字段有效性
                var secondSort = typeof(T).GetProperty(sort2, BindingFlags.Public |
                                                             BindingFlags.Instance |
                                                             BindingFlags.IgnoreCase);
                if (secondSort == null)
                {
                    throw new Exception("查询对象中不存在排序字段" + sort2 + "！");
                }

                //表达式目录树，封装lamada表达式
                arg = Expression.Parameter(typeof (T), "t");  //参数

                property = arg;                               //表达式主体

                //如果属性是可空型，那么需要提出属性的Value属性
                if (Nullable.GetUnderlyingType(property.Type) != null)
                {
                    property = Expression.Property(property, "Value");
                }

                property = Expression.MakeMemberAccess(property, secondSort);
                orderByExpression = Expression.Lambda(property, new[] {arg});

                string orderMethod2 = asc2 ? "ThenBy" : "ThenByDescending";

                query = query.Provider.CreateQuery<T>(
                    Expression.Call(
                        typeof (Queryable),
                        orderMethod2,
                        new[] {typeof (T), property.Type},
                        query.Expression,
                        Expression.Quote(orderByExpression)));
            }

            return query;
        }
    }
}
