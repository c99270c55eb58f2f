/*
 * Lays out data-table rows as a grid of labels on each printed page, one row per cell, left to
 * right and then top to bottom. PrintPage works out the cell size from the repeater settings and
 * sets the scale and any rotation on the Graphics. It then passes each row and its cell origin to
 * DrawLabel, which draws every item of the repeater body as text or as a CODE_128 barcode. The
 * read position is kept in rowIndex, so calling PrintPage again on the same instance carries on
 * from the first row not yet drawn.
 */
using System;
using System.Data;
using System.Drawing;
using iShopFsMini.PrintDesign;

namespace iShopFsMini.Printe
{
    /// <summary>
    /// Draws the rows of the print data set, one label per row, page by page.
    /// </summary>
    public class RepeaterPrint
    {
        private readonly Repeater repeater;
        private readonly DataTable source;
        /// <summary>
        /// Index of the next row to draw. It only ever grows, and a new instance starts again at
        /// row 0.
        /// </summary>
        private int rowIndex;

        public RepeaterPrint(Repeater repeater, DataTable source)
        {
            this.repeater = repeater;
            this.source = source;
        }

        /// <summary>
        /// Draws one page; true while rows are left for another page.
        /// </summary>
        public bool PrintPage(Graphics g)
        {
            int cellWidth = (int)Math.Ceiling(ShareConver.mmTopx2(repeater.Body.PrintWidth + repeater.PrintMidNums, 96));
            // Cell height adds the body height, the repeater's Top offset and the rounded-up
            // PrintMidNums gap, so each label row also carries the Top margin.
            int cellHeight = repeater.Body.Height + repeater.Top + (int)Math.Ceiling(ShareConver.mmTopx2(repeater.PrintMidNums, 96));
            // A column or row count of zero or less is treated as 1, so every page holds at least
            // one label.
            int cols = Math.Max(1, repeater.PrintColNums), rows = Math.Max(1, repeater.PrintRowNums);
            // Page units of a printer are 1/100 inch: scale to 96-dpi pixels.
            g.PageUnit = GraphicsUnit.Display;
            g.ScaleTransform(100f / 96f, 100f / 96f);
            switch (repeater.RotationAngles)
            {
                // Each translation moves the rotated grid back into view. At 90 degrees, two rows
                // of 100 px are shifted 200 px to the right, so the grid's bottom edge lands at x
                // = 0.
                case 90: g.TranslateTransform(rows * cellHeight, 0); g.RotateTransform(90); break;
                case 180: g.TranslateTransform(cols * cellWidth, rows * cellHeight); g.RotateTransform(180); break;
                case 270: g.TranslateTransform(0, cols * cellWidth); g.RotateTransform(270); break;
            }
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    // Running out of rows partway through a page ends the page at once and reports
                    // no further pages. An absent table draws nothing.
                    if (source == null || rowIndex >= source.Rows.Count)
                        return false;
                    DrawLabel(g, source.Rows[rowIndex++], c * cellWidth, r * cellHeight + repeater.Top);
                }
            }
            // True only when rows remain after a full page, which tells the caller another page is
            // needed.
            return source != null && rowIndex < source.Rows.Count;
        }

        private void DrawLabel(Graphics g, DataRow row, int left, int top)
        {
            foreach (ReapteHeadItem item in repeater.Body.ReapteHeadItems)
            {
                // An item with no field, or with a field missing from the table, prints only its
                // fixed Text.
                string value = string.IsNullOrEmpty(item.Field) || !row.Table.Columns.Contains(item.Field)
                    ? string.Empty : Convert.ToString(row[item.Field]);
                Rectangle rect = new Rectangle(left + item.X, top + item.Y, item.Width, item.Height);
                if (item.IsBarcode)
                {
                    // A blank or whitespace value draws no barcode at all, and the value is
                    // trimmed before it is encoded.
                    if (value.Trim().Length == 0)
                        continue;
                    ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter
                    {
                        Format = ZXing.BarcodeFormat.CODE_128,
                        Options = new ZXing.Common.EncodingOptions { Width = item.Width, Height = item.Height, Margin = 0 }
                    };
                    // The bitmap is rendered at the item size with no margin, stretched into the
                    // item rectangle, and then disposed.
                    using (Bitmap bmp = writer.Write(value.Trim()))
                        g.DrawImage(bmp, rect);
                    continue;
                }
                // Text items print the fixed Text followed by the field value, in the default font
                // family at the item's size and weight.
                using (Font font = new Font(SystemFonts.DefaultFont.FontFamily, item.FontSize, item.Bold ? FontStyle.Bold : FontStyle.Regular))
                    g.DrawString(item.Text + value, font, Brushes.Black, rect);
            }
        }
    }
}
