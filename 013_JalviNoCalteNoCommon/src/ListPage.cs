/*
 * A List<T> holding one page of results together with the paging values it came from: the page
 * number, rows per page and total record count. The GridPager overload forwards the pager's Page
 * and Rows to the main constructor.
 */
#region using

using System.Collections.Generic;

#endregion

namespace JalviNo.CalteNo.Common
{
    /// <summary>
    ///     分页结果集
    /// </summary>
    /// <typeparam name="T">列表元素泛型</typeparam>
    public class ListPage<T> : List<T>
    {
        public ListPage(IEnumerable<T> list, GridPager pager, int resultCount)
            : this(list, pager.Page, pager.Rows, resultCount)
        {
        }

        public ListPage(IEnumerable<T> list, int page, int rows, int resultCount)
        {
            // ReSharper disable once DoNotCallOverridableMethodsInConstructor
            AddRange(list);
            // Values are stored as given. ResultCount is not derived from how many items list
            // holds.
            Page = page;
            Rows = rows;
            ResultCount = resultCount;
        }

        /// <summary>
        ///     当前页
        /// </summary>
        public int Page { get; private set; }

        /// <summary>
        ///     每页记录数
        /// </summary>
        public int Rows { get; private set; }

        /// <summary>
        ///     总记录数
        /// </summary>
        public int ResultCount { get; private set; }
    }
}
