using System;
using System.Collections.Generic;
using System.Data;

namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 分页查询: the page a query asks for (PageIndex from 0, PageSize, OrderStr, FiltrateWhere: a condition
    /// fragment from BasePage.CreateFiltrateWhere) and what it gets back (ResultDt, RowCount, and in DicSum the
    /// total of each column named there). GeAllData asks for every row at once.
    /// </summary>
    [Serializable]
    public class PagingBase
    {
        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        public int RowCount { get; set; }

        public string OrderStr { get; set; }

        public string FiltrateWhere { get; set; }

        public bool GeAllData { get; set; }

        public bool IsNoPrintAllData { get; set; }

        public DataTable ResultDt { get; set; }

        public Dictionary<string, decimal> DicSum { get; set; }

        public PagnationMethod PagingMethod { get; set; }
    }
}
