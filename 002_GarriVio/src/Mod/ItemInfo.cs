/*
 * Carries one item record as plain data: six string codes and names, fourteen decimal prices,
 * taxes and quantities, and one int, each exposed by a get/set property that reads or writes its
 * private field directly. Nothing is computed, validated or linked between fields, so any relation
 * among the prices or quantities must be kept by the code that fills and reads the object.
 */
using GarriVio.Com;

namespace GarriVio.Mod
{
    public class ItemInfo
    {
        /// <summary>
        /// String fields start null, so a property read before it is set returns null, and callers
        /// that compare or trim these values should allow for that.
        /// </summary>
        private string main_supcust;           // 默认供应商代码
        private string item_no;
        private string item_subno;     // 商品条码
        private string item_name;
        private string unit_no;
        private string item_size;
        /// <summary>
        /// Decimal keeps money values exact in base ten, without the rounding of double; an unset
        /// price reads as 0, so a zero price cannot be told apart from one never assigned.
        /// </summary>
        private decimal price;               // 进货价
        private decimal sale_price;
        private decimal base_price;
        private decimal stock_qty;           // 库存数量
        private decimal orgiprice;
        private decimal purchase_spec;       // 进价规格
        private decimal purtax;              // 进项税
        private decimal saletax;             // 销项税
        /// <summary>
        /// Nothing in this class compares this value with Sale_price, so a sale price below it is
        /// stored without complaint.
        /// </summary>
        private decimal min_sale_price;      // 最低售价
        private decimal purchase;            // 采购数量
        /// <summary>
        /// The quantity fields here are independent of each other: setting OrderQty leaves SendQty
        /// and GetQty unchanged, and none is checked against Stock_qty.
        /// </summary>
        private decimal realQty;             // 实盘数量
        private decimal orderQty;            // 订货数量
        private decimal sendQty;             // 发货数量
        private decimal getQty;              // 收货数量
        /// <summary>
        /// Held as an int, so it takes only whole numbers; like the decimal fields it starts at 0.
        /// </summary>
        private int bzq;                     // 保质期
        public string Main_supcust
        {
            get
            {
                return this.main_supcust;
            }
            set
            {
                main_supcust = value;
            }
        }
        public string Item_no
        {
            get
            {
                return this.item_no;
            }
            set
            {
                item_no = value;
            }
        }
        /// <summary>
        /// Item_subno and Item_no are separate fields with no link between them, so setting one
        /// leaves the other unchanged.
        /// </summary>
        public string Item_subno
        {
            get
            {
                return this.item_subno;
            }
            set
            {
                item_subno = value;
            }
        }
        public string Item_name
        {
            get
            {
                return this.item_name;
            }
            set
            {
                item_name = value;
            }
        }
        public string Unit_no
        {
            get
            {
                return this.unit_no;
            }
            set
            {
                unit_no = value;
            }
        }
        public string Item_size
        {
            get
            {
                return this.item_size;
            }
            set
            {
                item_size = value;
            }
        }
        /// <summary>
        /// The setter stores whatever it receives, including negative values.
        /// </summary>
        public decimal Price
        {
            get
            {
                return this.price;
            }
            set
            {
                price = value;
            }
        }
        public decimal Sale_price
        {
            get
            {
                return this.sale_price;
            }
            set
            {
                sale_price = value;
            }
        }
        public decimal Base_price
        {
            get
            {
                return this.base_price;
            }
            set
            {
                base_price = value;
            }
        }
        
        public decimal Stock_qty
        {
            get
            {
                return this.stock_qty;
            }
            set
            {
                stock_qty = value;
            }
        }
        public decimal Orgiprice
        {
            get
            {
                return this.orgiprice;
            }
            set
            {
                orgiprice = value;
            }
        }
        public decimal Purchase_spec
        {
            get
            {
                return this.purchase_spec;
            }
            set
            {
                purchase_spec = value;
            }
        }
        /// <summary>
        /// The tax values are stored as given with no range check, so the caller decides whether
        /// they hold a rate or an amount.
        /// </summary>
        public decimal Purtax
        {
            get
            {
                return this.purtax;
            }
            set
            {
                purtax = value;
            }
        }
        public decimal Saletax
        {
            get
            {
                return this.saletax;
            }
            set
            {
                saletax = value;
            }
        }
        public decimal Min_sale_price
        {
            get
            {
                return this.min_sale_price;
            }
            set
            {
                min_sale_price = value;
            }
        }
        public decimal Purchase
        {
            get
            {
                return this.purchase;
            }
            set
            {
                purchase = value;
            }
        }
        public decimal RealQty
        {
            get
            {
                return this.realQty;
            }
            set
            {
                realQty = value;
            }
        }
        public decimal OrderQty
        {
            get
            {
                return this.orderQty;
            }
            set
            {
                orderQty = value;
            }
        }
        public decimal SendQty
        {
            get
            {
                return this.sendQty;
            }
            set
            {
                sendQty = value;
            }
        }
        public decimal GetQty
        {
            get
            {
                return this.getQty;
            }
            set
            {
                getQty = value;
            }
        }
        /// <summary>
        /// No lower bound is enforced, so negative values are stored as well.
        /// </summary>
        public int Bzq
        {
            get
            {
                return this.bzq;
            }
            set
            {
                bzq = value;
            }
        }
        /// <summary>
        /// Sets nothing, so a new instance is a blank record with null strings, zero decimals and a
        /// zero Bzq.
        /// </summary>
        public ItemInfo()
        {
            
        }
    }
}
