namespace EVMETOR.ISHOP4.MODEL
{
    /// <summary>
    /// 商品淘汰: the items to retire or bring back (ItemNos "a/b/c"; when empty, every item the filters select):
    /// the tree's supplier, brand, class, year and season, the grid's filters, and for the candidates the months
    /// without sale and the latest build date.
    /// </summary>
    public class ItemOutRequest
    {
        public string ItemNos { get; set; }

        public string TreeSupNo { get; set; }

        public string TreeBrand { get; set; }

        public string TreeClsNo { get; set; }

        public string TreeYearNo { get; set; }

        public string TreeSeasonId { get; set; }

        public string GridSupNo { get; set; }

        public string GridItemNo { get; set; }

        public string GridBrand { get; set; }

        public string GridClsNo { get; set; }

        public string GridYearNo { get; set; }

        public string GridSeasonId { get; set; }

        public int Month { get; set; }

        public string BuildDate { get; set; }
    }
}
