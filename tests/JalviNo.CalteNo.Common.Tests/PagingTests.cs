/*
 * Checks GridPager's bounds for page 3 with 60 rows per page. RowNumber gives rows 121 to 180
 * inclusive, that is (3-1)*60+1 to 3*60. Row2Row gives an offset of 120 and a count of 60.
 */
using Xunit;

namespace JalviNo.CalteNo.Common.Tests
{
    public class PagingTests
    {
        [Fact]
        public void GridPager_gives_inclusive_row_range_or_offset_and_count_by_page_type()
        {
            var pager = new GridPager { Page = 3, Rows = 60, PageType = PageType.RowNumber };
            Assert.Equal(121, pager.RowFrom);
            Assert.Equal(180, pager.RowTo);

            pager.PageType = PageType.Row2Row;
            Assert.Equal(120, pager.RowFrom);
            Assert.Equal(60, pager.RowTo);
        }
    }
}
