/*
 * Holds one item record as settable properties with no logic: string identifiers and descriptions,
 * three decimal prices, an optional timestamp and a boolean flag.
 */
using System;
namespace JalviNo.CalteNo.Web.Controllers
{
    public class SynchroItemInfo
    {
        public string item_no { get; set; }
        public string item_name { get; set; }
        public string item_subno { get; set; }
        public string type_no { get; set; }
        public string type_name { get; set; }
        public string item_unit { get; set; }
        public string item_spec { get; set; }
        /// <summary>
        /// Unset decimal prices read as 0, not null.
        /// </summary>
        public decimal item_oldprice { get; set; }
        public decimal item_mprice { get; set; }
        public decimal item_price { get; set; }
        public string item_spell { get; set; }
        /// <summary>
        /// Nullable, so a missing date stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? operdate { get; set; }
        public string brandno { get; set; }
        public string pic { get; set; }
        public bool IsOnStore { get; set; }
    }
}
