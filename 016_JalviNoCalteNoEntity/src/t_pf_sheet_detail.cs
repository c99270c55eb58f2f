/*
 * Detail row on BaseSheetDetail that adds an item_no with nullable old and new prices.
 */
namespace JalviNo.CalteNo.Entity
{
    public class t_pf_sheet_detail : BaseSheetDetail
    {
        public string item_no { get; set; }

        public decimal? old_price { get; set; }

        public decimal? new_price { get; set; }
    }
}
