/*
 * Sorts an IQueryable by a property given as a string, handing the name and a direction flag to
 * SetQueryableOrder, which does the lookup.
 */
using System.Linq;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Infrastructure
{
    /// <summary>
    /// 按属性名排序（EvmetorRepository.Query 的 SortExpression 重载使用）
    /// </summary>
    public static class QueryableOrderExtension
    {
        /// <summary>
        /// 按属性名升序（属性名不区分大小写，不存在时抛出异常）
        /// </summary>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> query, string propertyName)
        {
            // The flag true asks for ascending order; an unknown name fails inside
            // SetQueryableOrder.
            return query.SetQueryableOrder(propertyName, true);
        }

        /// <summary>
        /// 按属性名降序
        /// </summary>
        public static IQueryable<T> OrderByDescending<T>(this IQueryable<T> query, string propertyName)
        {
            // Same path as OrderBy, with the flag set to false.
            return query.SetQueryableOrder(propertyName, false);
        }
    }
}
