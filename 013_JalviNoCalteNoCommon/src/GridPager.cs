namespace JalviNo.CalteNo.Common
{
    /// <summary>
    /// 分页结果
    /// </summary>
    public class GridPager
    {
        /// <summary>
        /// The default is page 1 with 60 rows.
        /// </summary>
        public GridPager()
            : this(1, 60)
        {

        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="page">页码</param>
        /// <param name="rows">页大小</param>
        public GridPager(int page, int rows)
        {
            // Page is raised to at least 1, while Rows is stored as given.
            Page = page <= 0 ? 1 : page;
            Rows = rows;
        }
        /// <summary>
        /// 页码
        /// </summary>
        public int Page { get; set; }
        /// <summary>
        /// 页大小
        /// </summary>
        public int Rows { get; set; }
        /// <summary>
        /// 排序字段
        /// </summary>
        public string Sort { get; set; }
        /// <summary>
        /// 排序方式 asc 正序 desc 反序
        /// </summary>
        public string Order { get; set; }
        /// <summary>
        /// 起始行
        /// </summary>
        public int RowFrom
        {
            get
            {
                // For page 3 with 60 rows, Row2Row gives 120: a zero-based offset paired with
                // RowTo as a count. The other modes give 121, a 1-based inclusive start.
                switch (PageType)
                {
                    case Common.PageType.Row2Row: //row to row
                        return (Page - 1) * Rows;
                    default:
                        return (Page - 1) * Rows + 1;
                }
            }
        }

        /// <summary>
        /// 终止行
        /// </summary>
        public int RowTo
        {
            get
            {
                // Row2Row returns the row count (60), not an end row. The other modes return the
                // inclusive end row (180).
                switch (PageType)
                {
                    case Common.PageType.Row2Row: //row to row

                        return Rows;
                    default:
                        return Page * Rows;
                }
            }
        }

        /// <summary>
        /// 分页查询方式
        /// </summary>
        public PageType PageType { get; set; }

        /// <summary>
        /// 是否忽略分页
        /// </summary>
        public bool IgoredPager { get; set; }
    }
}
