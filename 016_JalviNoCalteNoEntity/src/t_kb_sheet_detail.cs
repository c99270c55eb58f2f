/*
 * Holds one detail row on BaseBusinessDetail with old_price, new_price, price_balance, kb_qty and
 * kb_amt; every field is a nullable decimal, so an unset value stays null rather than reading 0.
 */
namespace JalviNo.CalteNo.Entity
{
    public class t_kb_sheet_detail : BaseBusinessDetail
    {
        public decimal? old_price
        {
            get;
            set;
        }

        public decimal? new_price
        {
            get;
            set;
        }

        public decimal? price_balance
        {
            get;
            set;
        }

        public decimal? kb_qty
        {
            get;
            set;
        }

        public decimal? kb_amt
        {
            get;
            set;
        }
    }
}
