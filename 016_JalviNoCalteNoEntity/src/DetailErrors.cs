/*
 * Gathers item errors into at most one DetailError per item number and batch pair, kept in
 * first-seen order; later messages for a pair are appended to that entry's Errors list.
 */
using System.Collections.Generic;
using System.Linq;

namespace JalviNo.CalteNo.Entity
{
    /// <summary>
    /// 明细错误集合
    /// </summary>
    public class DetailErrors
    {
        public DetailErrors()
        {
            Data = new List<DetailError>();
        }

        /// <summary>
        /// 错误明细
        /// </summary>
        public List<DetailError> Data { get; private set; }

        public void AddDetailError(string item_no, string errorMessage)
        {
            AddDetailError(item_no, string.Empty, errorMessage);
        }

        public void AddDetailError(string item_no, string item_barcode, string errorMessage)
        {
            // Errors without an item number are dropped without notice.
            if (string.IsNullOrEmpty(item_no))
            {
                return;
            }
            item_barcode = item_barcode ?? string.Empty;
            if (Data == null)
            {
                Data = new List<DetailError>();
            }
            // Linear scan done after null barcodes became empty, so adding (A1, null, x) then (A1,
            // "", y) leaves one entry reading "x;y".
            DetailError error = Data.FirstOrDefault(e => e.item_no == item_no && e.item_barcode == item_barcode);
            if (error == null)
            {
                Data.Add(new DetailError(item_no, item_barcode, errorMessage));
                return;
            }
            error.Errors.Add(errorMessage);
        }
    }
}
