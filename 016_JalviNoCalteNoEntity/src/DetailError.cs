/*
 * Holds every message recorded for one item number and batch pair; item_no, item_barcode and
 * ErrorMessage carry ColumnOrder and ColumnName attributes that set their output order and
 * headings.
 */
using System.Collections.Generic;
using JalviNo.CalteNo.Common;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 明细错误
    /// </summary>
    public class DetailError
    {
        public DetailError(string item_no, string item_barcode, string error)
        {
            this.item_no = item_no;
            this.item_barcode = item_barcode ?? string.Empty;
            Errors = new List<string>();
            Errors.Add(error);
        }

        /// <summary>
        /// 货号
        /// </summary>
        [ColumnOrder(0)]
        [ColumnName("货号")]
        public string item_no { get; set; }

        /// <summary>
        /// 批次
        /// </summary>
        [ColumnOrder(1)]
        [ColumnName("批次")]
        public string item_barcode { get; set; }

        public List<string> Errors { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        [ColumnOrder(2)]
        [ColumnName("错误信息")]
        public string ErrorMessage
        {
            // Joins all messages with a semicolon, e.g. "no price" and "qty 0" give "no price;qty
            // 0".
            get { return string.Join(";", Errors); }
        }
    }
}
