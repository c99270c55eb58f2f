/*
 * Turns the shared print item list into a DataTable of label rows and prints it, either through
 * Windows printing or through a label driver. It also handles the menu actions that load, remove,
 * export and re-count the items behind that table. Printing starts from a menu: the default style
 * template is loaded into mprintRepeater, and PrintBySet picks a path from the saved printer
 * setting. Both paths resolve a printer, add sample rows when mprintSource is null, and call
 * newprintdataset to fill it. newprintdataset reads PrintItems.Instance, looks up tag prices,
 * fabrics and promotion dates through itemInfoBll, and formats prices with the template's decimal
 * counts, masking any price that AppInfo.Price_grant hides. mprintSource, mprintRepeater and the
 * item singleton are shared across these methods, so the template must be loaded before either
 * print path runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using iShopFSMini.EPrincPrintBiz;
using iShopFSMini.Infrastructure;
using iShopFsMini.PrintDesign;
using iShopFSMini.Window.Forms;
using MivinorCommon;
using iShopFSMini.EPricePrint.PrintDriver;
using System.Data.OleDb;

namespace iShopFSMini.EPricePrint
{
    #region 窗体
    public partial class MainForm : Form, IMainForm
    {
        /// <summary>
        /// A single static generator supplies every barcode suffix. All copies built in one pass,
        /// and all later passes, advance one sequence. New Random instances created in quick
        /// succession could otherwise share a clock-based seed and repeat each other's digits.
        /// </summary>
        private static readonly Random _randomSuffix = new Random();

        #region 方法
        #region 填充打印数据集
        /// <summary>
        /// Rebuilds mprintSource from the shared print item list. Each item becomes print_num rows,
        /// with a blank row after each copy when addEmpty is true. If the item list is empty, the
        /// table is left as it is, so any rows already in it survive.
        /// </summary>
        private void newprintdataset(bool addEmpty)
        {
            // Commits any cell still being edited, so that values typed into the grid reach the
            // item list before it is read.
            dataGridView1.EndEdit();
            if (PrintItems.Instance.CurrentPrintItemInfoList.Count > 0)
            {
                // Columns are created only once. Later calls clear the rows but keep the column
                // set.
                if (mprintSource == null)
                {
                    DataTable dt = new DataTable();
                    // CreatePrintColumns supplies the full column set. The row loop below writes
                    // columns such as item_barcode, sale_price and vip_price5 by name without
                    // checking, so those names must be in this set. Only the optional garment
                    // columns are guarded with Columns.Contains.
                    dt.Columns.AddRange(DataGridViewHelper.CreatePrintColumns());
                    mprintSource = dt;
                }
                // Every call starts from an empty table. Sample rows added by print() or
                // comPrint(), and rows from an earlier run, are dropped here whenever there is at
                // least one item.
                mprintSource.Rows.Clear();

                // Tag price, standards and fabric data are filled in only for the garment version.
                // Other versions keep whatever those fields already hold.
                if (_currVersion == "思迅eShop服装管理系统5")
                { 
                    //获取商品吊牌价
                    string sItemNo = string.Empty;
                    // Every item is added, duplicates included, so the IN list can repeat a
                    // number. A null item number contributes an empty quoted value ''.
                    foreach (PrintItemInfo p in PrintItems.Instance.CurrentPrintItemInfoList)
                    {
                        // Builds a SQL IN list with embedded quotes doubled. For example, A'1 and
                        // B give 'A''1','B', once the trailing comma is trimmed.
                        sItemNo += "'" + (p.item_no ?? "").Replace("'", "''") + "'" + ",";
                    }
                    // One query fetches tag price and garment attributes for all items at once.
                    // The result is then matched to each item in memory, which avoids one query
                    // per item.
                    DataTable itempriceDt = itemInfoBll.GetItemInfoTagsPrice(sItemNo.TrimEnd(','));
                    // A null or empty result skips the whole update, so no item's garment fields,
                    // fabric or lining text change in that case.
                    if (itempriceDt != null && itempriceDt.Rows.Count > 0)
                    {
                        foreach (PrintItemInfo p in PrintItems.Instance.CurrentPrintItemInfoList)
                        {
                            // Quotes are doubled here too, so the DataTable filter expression
                            // stays valid for item numbers that contain an apostrophe.
                            DataRow[] dr = itempriceDt.Select("item_no='" + p.item_no.Trim().Replace("'", "''") + "'");
                            // When the result holds several rows for one item number, only the
                            // first is used.
                            if (dr != null && dr.Length > 0)
                            {
                                // The tag price goes through ToString and then Convert.ToDecimal,
                                // so it is parsed as text in the current culture. DBNull gives 0,
                                // which later prints as "0.00".
                                p.Tags_price = dr[0]["tags_price"] == DBNull.Value ? 0 : Convert.ToDecimal(dr[0]["tags_price"].ToString());
                                // Each text attribute becomes an empty string for DBNull and is
                                // trimmed otherwise. These values overwrite what the item held
                                // before, even when the new value is empty.
                                p.item_level = dr[0]["item_level"] == DBNull.Value ? "" : dr[0]["item_level"].ToString().Trim();
                                p.safe_standard = dr[0]["safe_standard"] == DBNull.Value ? "" : dr[0]["safe_standard"].ToString().Trim();
                                p.exec_standard = dr[0]["exec_standard"] == DBNull.Value ? "" : dr[0]["exec_standard"].ToString().Trim();
                                p.model = dr[0]["model"] == DBNull.Value ? "" : dr[0]["model"].ToString().Trim();
                                p.inside_metrial = dr[0]["inside_metrial"] == DBNull.Value ? "" : dr[0]["inside_metrial"].ToString().Trim();
                                p.metrial_no = dr[0]["metrial_no"] == DBNull.Value ? "" : dr[0]["metrial_no"].ToString().Trim();
                                p.year_no = dr[0]["year_no"] == DBNull.Value ? "" : dr[0]["year_no"].ToString().Trim();
                                p.season_name = dr[0]["season_name"] == DBNull.Value ? "" : dr[0]["season_name"].ToString().Trim();
                                // Fabric rows, when present, replace metrial_no completely. Each
                                // row becomes "percent%name ", so 65.50 and a fabric name give
                                // "65.5%name " with a trailing space.
                                DataTable dt = itemInfoBll.GetItemFabric(p.item_no.Trim());
                                // Fabric text is built from the second lookup. It is rebuilt from
                                // scratch on every call, so repeated prints don't append the same
                                // fabric twice.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    p.metrial_no = "";
                                    foreach (DataRow d in dt.Rows)
                                    {
                                        // The {0:0.##} format keeps at most two decimals and drops
                                        // trailing zeros. For example, 100 gives "100%name " and
                                        // 33.333 gives "33.33%name ". Several rows are
                                        // concatenated, so two fabrics give "60%a 40%b ".
                                        p.metrial_no += string.Format("{0:0.##}%{1} ", d["content_percent"], d["fabric_name"]);
                                    }
                                }
                                else
                                {
                                    // With no fabric rows and no stored material, the label shows
                                    // "无" instead of a blank.
                                    if (string.IsNullOrEmpty(p.metrial_no.Trim()))
                                    {
                                        p.metrial_no = "无";
                                    }
                                }
                                // The lining lookup follows the same rule as fabric: rows replace
                                // inside_metrial, and an empty value becomes "无".
                                DataTable dt1 = itemInfoBll.GetItemLining(p.item_no.Trim());
                                // Lining rows are handled like fabric rows. The text comes from
                                // lining_name, and the rows are separated by the same trailing
                                // space.
                                if (dt1 != null && dt1.Rows.Count > 0)
                                {
                                    p.inside_metrial = "";
                                    foreach (DataRow d in dt1.Rows)
                                    {
                                        // The same number format as fabric applies here, so 80.10
                                        // gives "80.1%name ".
                                        p.inside_metrial += string.Format("{0:0.##}%{1} ", d["content_percent"], d["lining_name"]);
                                    }
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(p.inside_metrial.Trim()))
                                    {
                                        p.inside_metrial = "无";
                                    }
                                }
                            }
                        }
                    }
                }

                // Collects item numbers whose begin or end date is blank, so promotion dates can
                // be looked up in one query. An item is added once per copy, so duplicates are
                // expected.
                List<string> itemList = new List<string>();
                // This first pass only collects item numbers, so the promotion query can run once,
                // before any row is built.
                foreach (PrintItemInfo p in PrintItems.Instance.CurrentPrintItemInfoList)
                {
                    // Items with a null, empty or whitespace-only number are ignored here and get
                    // no rows in the second pass either.
                    if (!string.IsNullOrEmpty(p.item_no) && p.item_no.Trim() != string.Empty)
                    {
                        // print_num is decimal, so the loop counts whole steps from 0. For
                        // example, 2.5 runs for i = 0, 1 and 2, which is three times. A value of 0
                        // or below runs no times.
                        for (decimal i = 0; i < p.print_num; i++)
                        {
                            // A date counts as missing when it is null or contains only
                            // whitespace. Either missing date puts the item on the lookup list.
                            if ((p.sales_begin_date ?? "").Trim() == "" || (p.sales_end_date ?? "").Trim() == "")
                            {
                                itemList.Add(p.item_no.Trim());
                            }
                        }
                    }
                }
                DataTable dtPromotion = new DataTable();
                if (itemList.Count > 0)
                {
                    // The promotion lookup uses the branch and the date picked in dtpTime. When no
                    // item needs it, dtPromotion stays an empty table.
                    dtPromotion = itemInfoBll.GetItemPromotionTime(itemList, AppInfo.BranchNo, dtpTime.Value);
                }

                // The second pass builds the rows. It runs after both lookups, so the garment
                // fields and the promotion table are ready by the time each row is filled.
                foreach (PrintItemInfo p in PrintItems.Instance.CurrentPrintItemInfoList)
                {
                    // This applies the same skip rule as the collection pass, so only items with a
                    // real number produce rows.
                    if (!string.IsNullOrEmpty(p.item_no) && p.item_no.Trim() != string.Empty)
                    {
                        // The copy count comes from the same decimal loop, so print_num 2.5 also
                        // yields three rows here. A count of 0 leaves the item off the labels
                        // entirely.
                        for (decimal i = 0; i < p.print_num; i++)
                        {
                            // One row is made per copy. print_num 3 gives three identical rows,
                            // apart from any random barcode suffix.
                            DataRow dr = mprintSource.NewRow();
                            dr["item_no"] = (p.item_no ?? "").Trim();
                            // These optional columns are written only if CreatePrintColumns
                            // defined them.
                            if (mprintSource.Columns.Contains("tags_price"))
                            {
                                // Tag price uses a fixed two-decimal format with no group
                                // separator, unlike the N formats used for the other prices. For
                                // example, 1234.5 gives "1234.50", not "1,234.50".
                                dr["tags_price"] = (p.Tags_price).ToString("0.00");
                            }
                            if (mprintSource.Columns.Contains("safe_standard"))
                            {
                                dr["safe_standard"] = p.safe_standard.ToString();
                            }
                            if (mprintSource.Columns.Contains("exec_standard"))
                            {
                                dr["exec_standard"] = p.exec_standard.ToString();
                            }
                            if (mprintSource.Columns.Contains("inside_metrial"))
                            {
                                dr["inside_metrial"] = p.inside_metrial.ToString();
                            }
                            if (mprintSource.Columns.Contains("metrial_no"))
                            {
                                dr["metrial_no"] = p.metrial_no.ToString();
                            }
                            if (mprintSource.Columns.Contains("year_no"))
                            {
                                dr["year_no"] = p.year_no.ToString();
                            }
                            if (mprintSource.Columns.Contains("season_name"))
                            {
                                dr["season_name"] = p.season_name.ToString();
                            }
                            if (mprintSource.Columns.Contains("model"))
                            {
                                dr["model"] = p.model.ToString();
                            }
                            if (mprintSource.Columns.Contains("item_level"))
                            {
                                dr["item_level"] = p.item_level.ToString();
                            }
                            // Defaults to the item number. In color mode it is replaced by the
                            // item's own barcode below.
                            dr["item_barcode"] = (p.item_no ?? "").Trim();

                            // Color mode switches the barcode column from the item number to the
                            // variant's own barcode, and fills color and size. Without color mode,
                            // color_code and size_code are left unset on the row.
                            if (IsShowColor)
                            {
                                #region 倍数查询
                                // Appends i2 random digits to the barcode. Next(1000, 99999999)
                                // yields 4 to 8 digits; these are padded with zeros and cut to i2.
                                // For example, i2=6 and 4821 give "482100", and i2=10 and 4821
                                // give "4821000000".
                                int i2 = (int)this.txtRandomNum.Value;
                                // The suffix needs both the checkbox and a positive digit count. A
                                // count of 0 falls through to the plain barcode even when the box
                                // is ticked.
                                if (cbxRandomNum.Checked && i2 > 0)
                                {
                                    // A fresh suffix is drawn for each copy, so three copies of
                                    // one item usually carry three different barcodes. A null
                                    // barcode still gets the digits, which then make up the whole
                                    // value.
                                    dr["item_barcode"] = (p.item_barcode ?? "").Trim()
                                        + _randomSuffix.Next(1000, 99999999)
                                        .ToString().PadRight(i2, '0').Substring(0, i2);
                                }
                                else
                                {
                                    dr["item_barcode"] = (p.item_barcode ?? "").Trim();
                                }
                                #endregion

                                #region 其他
                                // Color and size are trimmed. A null value becomes an empty
                                // string.
                                dr["color_code"] = (p.color_code ?? "").Trim();
                                dr["size_code"] = (p.size_code ?? "").Trim();
                                #endregion
                            }

                            dr["item_name"] = (p.item_name ?? "").Trim();
                            dr["unit_no"] = (p.unit_no ?? "").Trim();
                            dr["item_size"] = (p.item_size ?? "").Trim();
                            dr["product_area"] = (p.product_area ?? "").Trim();

                            #region 售价 批发价 特价
                            //111111
                            AppInfo.Price_grant = AppInfo.Price_grant ?? "111111";
                            // Price_grant is read as one character per right. Index 2 governs
                            // retail, index 3 wholesale and index 4 member prices, and a '0' at an
                            // index prints "**.**" in place of the price. A null grant is replaced
                            // in AppInfo itself with all ones, so every later row sees the default
                            // too. Substring needs the string to have at least five characters.
                            if (AppInfo.Price_grant.Substring(2, 1) == "0")
                            {
                                dr["sale_price"] = "**.**";
                            }
                            else
                            {
                                //--是否最优打印格式--
                                var temp_itembacd = GetPointDigit("零售价信息", mprintRepeater.Body.ReapteHeadItems);
                                // The decimal count comes from the template header item. For
                                // example, N2 renders 1234.5 as "1,234.50" with group separators
                                // in the current culture.
                                string temp_itembacd_xx = "{0:N" + temp_itembacd + "}";
                                // The retail price is formatted with the decimal count from the
                                // "零售价信息" header item. The count is looked up again for every row.
                                dr["sale_price"] = string.Format(temp_itembacd_xx, p.sale_price);
                                //---------------------
                            }
                            // A '0' at index 3 masks the wholesale price, in the same way index 2
                            // masks retail.
                            if (AppInfo.Price_grant.Substring(3, 1) == "0")
                            {
                                dr["base_price"] = "**.**";
                            }
                            else
                            {
                                //--是否最优打印格式--
                                var temp_itembacd = GetPointDigit("批发价信息", mprintRepeater.Body.ReapteHeadItems);
                                string temp_itembacd_xx = "{0:N" + temp_itembacd + "}";
                                // Wholesale uses its own header item, "批发价信息", so retail and
                                // wholesale can show different decimal counts on one label.
                                dr["base_price"] = string.Format(temp_itembacd_xx, p.base_price);
                                //---------------------
                            }
                            // These two values are copied as they are, with no trimming or
                            // formatting.
                            dr["large_qty"] = p.large_qty;
                            dr["purchase_spec"] = p.purchase_spec;
                            dr["item_subno"] = (p.item_subno ?? "").Trim();

                            // Simple mode adds picking quantity, source quantity and branch. A
                            // null branch name on the item falls back to the current branch's
                            // name.
                            if (AppInfo.SimpleMode)
                            {
                                dr["pick_qty"] = p.pick_qty;
                                dr["source_qty"] = p.source_qty;
                                dr["branch_name"] = (p.branch_name ?? AppInfo.BranchName);
                            }

                            // This first value is overwritten by the branch below. A zero special
                            // price prints as "**.**".
                            dr["spec_price"] = p.spec_price.ToString("0.00");
                            //--是否最优打印格式--
                            var temp_itemscd = GetPointDigit("特价信息", mprintRepeater.Body.ReapteHeadItems);
                            string temp_itemscd_xx = "{0:N" + temp_itemscd + "}";
                            //---------------------
                            if (p.spec_price == 0)
                            {
                                // The special price is not tied to Price_grant. Only a zero value
                                // hides it.
                                dr["spec_price"] = "**.**";
                            }
                            else
                            {
                                dr["spec_price"] = string.Format(temp_itemscd_xx, p.spec_price);
                            }
                            #endregion

                            #region 会员价--2013/07/09
                            // Member right off masks all five member prices together.
                            if (AppInfo.Price_grant.Substring(4, 1) == "0")
                            {
                                // Member prices are masked even when they are zero. When shown,
                                // they are formatted with no zero check, so 0 prints as "0" or
                                // "0.00" depending on the digit count.
                                dr["vip_price"] = "**.**";
                                dr["vip_price2"] = "**.**";
                                dr["vip_price3"] = "**.**";
                                dr["vip_price4"] = "**.**";
                                dr["vip_price5"] = "**.**";
                            }
                            else
                            {
                                // The raw value is replaced by the formatted string on the next
                                // lines.
                                dr["vip_price"] = p.vip_price;
                                //--是否最优打印格式--
                                var temp_vipbcd = GetPointDigit("会员价信息", mprintRepeater.Body.ReapteHeadItems);
                                string temp_vipbcd_xx = "{0:N" + temp_vipbcd + "}";
                                dr["vip_price"] = string.Format(temp_vipbcd_xx, p.vip_price);

                                dr["vip_price2"] = p.vip_price2;
                                // Each member price level has its own header item, "会员价2信息" to
                                // "会员价5信息", so a template can give each level a different decimal
                                // count.
                                var temp_vip2bcd = GetPointDigit("会员价2信息", mprintRepeater.Body.ReapteHeadItems);
                                string temp_vip2bcd_xx = "{0:N" + temp_vip2bcd + "}";
                                dr["vip_price2"] = string.Format(temp_vip2bcd_xx, p.vip_price2);

                                dr["vip_price3"] = p.vip_price3;
                                var temp_vip3bcd = GetPointDigit("会员价3信息", mprintRepeater.Body.ReapteHeadItems);
                                string temp_vip3bcd_xx = "{0:N" + temp_vip3bcd + "}";
                                dr["vip_price3"] = string.Format(temp_vip3bcd_xx, p.vip_price3);

                                dr["vip_price4"] = p.vip_price4;
                                var temp_vip4bcd = GetPointDigit("会员价4信息", mprintRepeater.Body.ReapteHeadItems);
                                string temp_vip4bcd_xx = "{0:N" + temp_vip4bcd + "}";
                                dr["vip_price4"] = string.Format(temp_vip4bcd_xx, p.vip_price4);

                                dr["vip_price5"] = p.vip_price5;
                                var temp_vip5bcd = GetPointDigit("会员价5信息", mprintRepeater.Body.ReapteHeadItems);
                                string temp_vip5bcd_xx = "{0:N" + temp_vip5bcd + "}";
                                dr["vip_price5"] = string.Format(temp_vip5bcd_xx, p.vip_price5);
                            }
                            #endregion

                            dr["item_brand"] = (p.item_brand ?? "").Trim();
                            dr["item_brandname"] = (p.item_brandname ?? "").Trim();
                            dr["main_supcust"] = (p.main_supcust ?? "").Trim();
                            dr["sub_no"] = (p.sub_no ?? "").Trim();
                            dr["supcust_no"] = (p.supcust_no ?? "").Trim();
                            dr["build_date"] = (p.build_date ?? "").Trim();
                            dr["memo"] = (p.memo ?? "").Trim();
                            dr["print_date"] = (p.print_date ?? "").Trim();
                            // The time is taken when each row is built, in 24-hour form. A print
                            // at a quarter past two in the afternoon gives "14:15".
                            dr["print_time"] = DateTime.Now.ToString("HH:mm");
                            // Convert.ToInt32 on a decimal rounds to the nearest even number, so a
                            // print_num of 2.5 is stored as 2 even though three rows were made.
                            dr["print_num"] = Convert.ToInt32(p.print_num);
                            dr["pro_code1"] = (p.pro_code1 ?? "").Trim();
                            dr["pro_code2"] = (p.pro_code2 ?? "").Trim();
                            dr["pro_code3"] = (p.pro_code3 ?? "").Trim();
                            dr["pro_code4"] = (p.pro_code4 ?? "").Trim();
                            dr["pro_code5"] = (p.pro_code5 ?? "").Trim();
                            dr["pro_code6"] = (p.pro_code6 ?? "").Trim();
                            dr["pro_code7"] = (p.pro_code7 ?? "").Trim();
                            dr["pro_code8"] = (p.pro_code8 ?? "").Trim();
                            dr["pro_code9"] = (p.pro_code9 ?? "").Trim();
                            // The quantities start as trimmed text. Non-blank values are replaced
                            // by rounded numbers a few lines below.
                            dr["min_qty"] = (p.min_qty ?? "").Trim();
                            dr["max_qty"] = (p.max_qty ?? "").Trim();
                            // For example, 30 becomes "30.00天".
                            dr["valid_days"] = p.valid_days.ToString("#0.00") + "天";
                            // item_supcust is copied trimmed. A null value becomes an empty
                            // string.
                            dr["item_supcust"] = (p.item_supcust ?? "").Trim();

                            // When present, the text quantity is replaced by its rounded number.
                            // decimal.Round uses banker's rounding, so "2.5" gives 2 and "3.5"
                            // gives 4. The text is parsed in the current culture.
                            if ((p.min_qty ?? "").Trim() != "")
                            {
                                decimal mindate = decimal.Round(Convert.ToDecimal(p.min_qty));
                                dr["min_qty"] = mindate;
                            }

                            if ((p.max_qty ?? "").Trim() != "")
                            {
                                // The same banker's rounding applies to the maximum, so "7.5"
                                // becomes 8. Text that Convert.ToDecimal cannot parse throws and
                                // ends the whole build.
                                decimal maxdate = decimal.Round(Convert.ToDecimal(p.max_qty));
                                dr["max_qty"] = maxdate;
                            }
                            dr["item_clsno"] = (p.item_clsno ?? "").Trim();
                            dr["item_clsname"] = (p.item_clsname ?? "").Trim();

                            //--是否最优打印格式--
                            if (p.plus_price == 0)
                            {
                                // A zero PLUS price is masked like a zero special price. This
                                // price is also outside the Price_grant checks.
                                dr["plus_price"] = "**.**";
                            }
                            else
                            {
                                //--是否最优打印格式--
                                var temp_pluspricebcd = GetPointDigit("PLUS会员价", mprintRepeater.Body.ReapteHeadItems);
                                string temp_pluspricebcd_xx = "{0:N" + temp_pluspricebcd + "}";
                                // The PLUS price takes its decimal count from the "PLUS会员价" header
                                // item.
                                dr["plus_price"] = string.Format(temp_pluspricebcd_xx, p.plus_price);
                            }
                            //---------------------
                            if (!string.IsNullOrEmpty(p.sales_begin_date))
                            {
                                // The stored date is normalised to yyyy-MM-dd. The text must be
                                // parseable by DateTime.Parse in the current culture.
                                dr["sales_begin_date"] = (DateTime.Parse((p.sales_begin_date ?? "").Trim())).ToString("yyyy-MM-dd");
                            }
                            if (!string.IsNullOrEmpty(p.sales_end_date))
                            {
                                // The end date gets the same yyyy-MM-dd normalisation as the begin
                                // date.
                                dr["sales_end_date"] = (DateTime.Parse((p.sales_end_date ?? "").Trim())).ToString("yyyy-MM-dd");
                            }
                            //开始日期或结束日期为空时，取店铺商品参与的促销活动日期。
                            if ((p.sales_begin_date ?? "").Trim() == "" || (p.sales_end_date ?? "").Trim() == "")
                            {
                                // When either date is missing and the promotion table has rows,
                                // both columns are replaced. This happens even if only one date
                                // was missing, so a date the item did carry is overwritten. If the
                                // table is empty, the parsed dates stay as they are.
                                if (dtPromotion != null && dtPromotion.Rows.Count > 0)
                                {
                                    // The lookup uses the trimmed item number with quotes doubled,
                                    // and only the first matching promotion is used.
                                    DataRow[] dr1 = dtPromotion.Select("item_no='" + p.item_no.Trim().Replace("'", "''") + "'");
                                    if (dr1 != null && dr1.Length > 0)
                                    {
                                        // The promotion values are copied as the query returned
                                        // them, without the yyyy-MM-dd normalisation applied to
                                        // the item's own dates.
                                        dr["sales_begin_date"] = dr1[0]["sales_begin_date"];
                                        dr["sales_end_date"] = dr1[0]["sales_end_date"];
                                    }
                                    else
                                    {
                                        // With no promotion for this item, both columns are
                                        // blanked, which again drops any single date the item
                                        // carried.
                                        dr["sales_begin_date"] = "";
                                        dr["sales_end_date"] = "";
                                    }
                                }
                            }

                            // An empty flag stays empty, and any other value, null included, is
                            // copied unchanged.
                            dr["vip_acc_flag"] = (p.vip_acc_flag == "" ? "" : p.vip_acc_flag);   //20210826

                            // The row is added before its optional blank row, so each blank
                            // follows the copy it separates.
                            mprintSource.Rows.Add(dr);
                            // The blank row leaves a gap after each label copy.
                            if (addEmpty)
                            {
                                dr = mprintSource.NewRow();
                                mprintSource.Rows.Add(dr);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 执行打印
        /// <summary>
        /// A configured printer name routes printing to the label driver. A missing name or "NONE",
        /// in any case, uses Windows printing.
        /// </summary>
        private void PrintBySet()
        {
            // Failures while loading the setting are reported here. The two print paths also catch
            // and report their own errors.
            try
            {
                //获取打印设置
                PrintDriver.PrtSet set = printset.LoadSetForFile(mPrintType);
                // The setting is loaded on every print, so a change saved in the print settings
                // dialog applies to the next print without reopening the form.
                if (set != null && !string.IsNullOrWhiteSpace(set.printName)
                    && !set.printName.ToUpper().Equals("NONE"))
                {
                    // The name checked here only selects the path. comPrint resolves its printer
                    // name again, starting with the template's own.
                    comPrint();
                }
                else
                {
                    print();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        /// <summary>
        /// Prints through a Windows PrintDocument, with a custom paper size made to fit the
        /// template's grid of labels. mprintSource is emptied at the end of each run.
        /// </summary>
        private void print()
        {
            try
            {
                // Without a loaded template there is no layout to print, so the call returns
                // without a message.
                if (mprintRepeater == null)
                    return;
                // Printer name order is the template's own name first, then the saved setting for
                // this print type. With neither, printing stops with a prompt.
                using (System.Drawing.Printing.PrintDocument docMain = new System.Drawing.Printing.PrintDocument())
                {
                    string prtName = mprintRepeater.PrintName;
                    if (string.IsNullOrEmpty(prtName))
                    {
                        prtName = printset.LoadSetPrintName(mPrintType);;
                    }
                    if ((prtName ?? "").Trim().Length == 0)
                    {
                        MessageBox.Show("请在打印设置》设置打印机！", AppInfo.AppName);
                        return;
                    }
                    // The resolved name goes straight into the printer settings. A name that
                    // matches no installed printer makes Print throw, and the catch below shows
                    // that error.
                    docMain.PrinterSettings.PrinterName = prtName;
                    // Sample rows keep the column layout populated when there is no table yet.
                    // They stay only if the item list is empty, because newprintdataset clears
                    // rows otherwise.
                    if (mprintSource == null)
                    {
                        DataTable data = new DataTable();
                        data.Columns.AddRange(DataGridViewHelper.CreatePrintColumns());
                        // Ten sample rows are built. Most cells are set by column index, so their
                        // meaning depends on the order of CreatePrintColumns, while a few are set
                        // by name.
                        for (int i = 0; i < 10; i++)
                        {
                            DataRow newrow = data.NewRow();
                            newrow[0] = "10010";
                            newrow[1] = "100100100";
                            // The name cell counts up from 第1栏 to 第10栏, so each sample label is
                            // distinct.
                            newrow[2] = "第" + (i + 1).ToString() + "栏";
                            newrow[3] = "个";
                            newrow[4] = "";
                            newrow[5] = "广东";
                            newrow[6] = "20.00";
                            newrow[7] = "10010";
                            newrow[8] = "19.00";
                            newrow[9] = "16.00";
                            if (AppInfo.SimpleMode)
                            {
                                newrow["source_qty"] = "12.00";
                            }
                            newrow["item_brandname"] = "";
                            newrow[11] = "";
                            newrow[12] = "0.00";
                            newrow[13] = "0.00";
                            newrow[14] = "0.00";
                            newrow[15] = "0.00";
                            newrow[16] = "2013-10-21";
                            newrow[17] = "2013-10-21";
                            data.Rows.Add(newrow);
                        }
                        mprintSource = data;
                    }
                    // A template with PrintNums above zero turns on the blank row after each copy.
                    // For example, two items with one copy each give item, blank, item, blank.
                    newprintdataset(mprintRepeater.PrintNums > 0);
                    int width = mprintRepeater.Body.Width;
                    int height = mprintRepeater.Body.Height;
                    // size is the pixel size of the whole sheet. For 90 and 270 degree rotation
                    // the axes are swapped: the stacked rows become the width and the columns
                    // become the height.
                    Size size;
                    //判断是否图签纸转180度  20210803
                    if (mprintRepeater.RotationAngles == 90 || mprintRepeater.RotationAngles == 270)
                    {
                        // Width and height are in pixels at 96 dpi. Each row adds the body height,
                        // the top margin and the gap converted from millimetres.
                        size = new Size(
                          (mprintRepeater.Body.Height + mprintRepeater.Top) * mprintRepeater.PrintRowNums
                          + (int)Math.Ceiling(ShareConver.mmTopx2(mprintRepeater.PrintMidNums, 96)) * mprintRepeater.PrintRowNums,
                          (int)Math.Ceiling(ShareConver.mmTopx2(mprintRepeater.Body.PrintWidth + mprintRepeater.PrintMidNums, 96))
                          * mprintRepeater.PrintColNums);
                    }
                    else
                    {
                        // Unrotated, the width is the number of columns times the label print
                        // width plus the gap, converted from millimetres and rounded up. For
                        // example, if the converted value is 200 px and there are 2 columns, the
                        // width is 400. The height stacks the body height, the top margin and the
                        // gap once per row.
                        size = new Size(
                          (int)Math.Ceiling(ShareConver.mmTopx2(mprintRepeater.Body.PrintWidth + mprintRepeater.PrintMidNums, 96))
                          * mprintRepeater.PrintColNums,
                          (mprintRepeater.Body.Height + mprintRepeater.Top) * mprintRepeater.PrintRowNums
                          + (int)Math.Ceiling(ShareConver.mmTopx2(mprintRepeater.PrintMidNums, 96)) * mprintRepeater.PrintRowNums);
                    }

                    // PaperSize takes hundredths of an inch. For example, 384 px / 96 × 100 gives
                    // 400, which is 4 inches.
                    docMain.DefaultPageSettings.PaperSize =
                      new System.Drawing.Printing.PaperSize("自定义", (int)(size.Width * 1.0f / 96f * 100),
                      (int)(size.Height / 96f * 100));
                    printer = null;
                    // Print runs synchronously, so the handler can be detached right after it
                    // returns.
                    docMain.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(pd_PrintPage);
                    docMain.Print();
                    // Removing the handler straight after the run keeps a later print from firing
                    // pd_PrintPage twice on the same document.
                    docMain.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(pd_PrintPage);
                    // Cleared after printing, so the next run rebuilds the column set.
                    mprintSource = null;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        /// <summary>
        /// Builds the same data as print(), then hands it to the label driver. The driver's message
        /// is shown when it reports failure.
        /// </summary>
        private void comPrint()
        {
            // Any exception from the row build or the driver is shown as the full exception text.
            try
            {
                if (mprintRepeater == null)
                    return;
                // The printer name is resolved in the same order as in print() and only decides
                // whether to proceed. It is not passed to ComPrint.
                string prtName = mprintRepeater.PrintName;
                if (string.IsNullOrEmpty(prtName))
                {
                    prtName = printset.LoadSetPrintName(mPrintType);
                }
                if ((prtName ?? "").Trim().Length == 0)
                {
                    MessageBox.Show("请在打印设置》设置打印机！", AppInfo.AppName);
                    return;
                }



                // These are the same sample rows as in print(). They reach the driver only when
                // the item list is empty.
                if (mprintSource == null)
                {
                    DataTable data = new DataTable();
                    data.Columns.AddRange(DataGridViewHelper.CreatePrintColumns());
                    for (int i = 0; i < 10; i++)
                    {
                        DataRow newrow = data.NewRow();
                        newrow[0] = "10010";
                        newrow[1] = "100100100";
                        newrow[2] = "第" + (i + 1).ToString() + "栏";
                        newrow[3] = "个";
                        newrow[4] = "";
                        newrow[5] = "广东";
                        newrow[6] = "20.00";
                        newrow[7] = "10010";
                        newrow[8] = "19.00";
                        newrow[9] = "16.00";
                        if (AppInfo.SimpleMode)
                        {
                            newrow["source_qty"] = "12.00";
                        }
                        newrow["item_brandname"] = "";
                        newrow[11] = "";
                        newrow[12] = "0.00";
                        newrow[13] = "0.00";
                        newrow[14] = "0.00";
                        newrow[15] = "0.00";
                        newrow[16] = "2013-10-21";
                        newrow[17] = "2013-10-21";
                        data.Rows.Add(newrow);
                    }
                    mprintSource = data;
                }
                newprintdataset(mprintRepeater.PrintNums > 0);
                string message = string.Empty;
                // The driver gets the print type, the template and the filled table. On failure it
                // fills message, and on success nothing is shown. Unlike print(), this path keeps
                // mprintSource afterwards, so its columns are reused on the next call.
                if (!PrintDriverFactory.ComPrint(mPrintType, mprintRepeater, mprintSource, ref message))
                {
                    MessageBox.Show(message, AppInfo.AppName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }
        #endregion

        #region 其他方法
        /// <summary>
        /// Runs the updater from the application folder with two quoted arguments, the download
        /// source and the target file. The call blocks until the updater ends.
        /// </summary>
        public static void StartUpdate(string downloadUrl, string downloadFile)
        {
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = "iShopFSMini.ToolsUpdate.exe";
            // Double quotes are stripped, so each argument stays a single quoted token on the
            // command line.
            startInfo.Arguments = "\"" + (downloadUrl ?? "").Replace("\"", "") + "\" \"" + (downloadFile ?? "").Replace("\"", "") + "\"";
            // The working directory is the startup folder with a trailing backslash, and the
            // relative file name above is given against it.
            startInfo.WorkingDirectory = Application.StartupPath + "\\";
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(startInfo);
            // Blocks the calling thread until the updater exits.
            p.WaitForExit(); //等待更新程序退出
        }
        #endregion

        #region 窗体事件

        /// <summary>
        /// The item list is a shared singleton. Clearing it keeps a reopened form from starting
        /// with old items.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The grid is unbound before the shared list is emptied, so the clear happens with no
            // grid attached to it.
            dataGridView1.DataSource = null;
            PrintItems.Instance.CurrentPrintItemInfoList.Clear();
        }

        /// <summary>
        /// The presenter is asked for the style list of the current print type each time the menu
        /// opens, so the menu reflects styles saved since it last opened.
        /// </summary>
        private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            this.frmMainPresenter.GetPrintStyleList(mPrintType);
        }
        #endregion

        #region 菜单事件
        /// <summary>
        /// Opens the print designer modally for the current print type, then reloads the style list
        /// after it closes, so styles saved in the designer appear at once.
        /// </summary>
        private void ribbonMenuButton2_Click(object sender, EventArgs e)
        {
            using (iShopFsMini.PrintDesignV2.frmPrintDesignV2 frm = new iShopFsMini.PrintDesignV2.frmPrintDesignV2(mPrintType))
            {
                frm.ShowDialog();
                this.frmMainPresenter.GetPrintStyleList(mPrintType);
            }
        }

        private void ribbonMenuButton3_Click(object sender, EventArgs e)
        {
            // With no current row there is nothing to remove, and the call returns quietly.
            if (dataGridView1.CurrentRow == null)
                return;
            try
            {
                // The flag is lowered only for the duration of the removal and restored
                // afterwards.
                _bManualChanged = false;
                // The grid removes only its current row. Because _bManualChanged is false while
                // this runs, any handler that checks the flag can tell the removal from a user
                // edit.
                dataGridView1.Rows.Remove(dataGridView1.CurrentRow);
                _bManualChanged = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }

        }

        /// <summary>
        /// This does the same as ribbonMenuButton2_Click, but errors raised while opening or
        /// closing the designer are shown in a message box instead of escaping the handler.
        /// </summary>
        private void ribbonMenuButton4_Click(object sender, EventArgs e)
        {
            try
            {
                using (iShopFsMini.PrintDesignV2.frmPrintDesignV2 frm = new iShopFsMini.PrintDesignV2.frmPrintDesignV2(mPrintType))
                {
                    frm.ShowDialog();
                    this.frmMainPresenter.GetPrintStyleList(mPrintType);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        private void ribbonMenuButton5_Click(object sender, EventArgs e)
        {
            // Removes every row from the grid in one call, without a confirmation prompt.
            dataGridView1.Rows.Clear();
        }

        /// <summary>
        /// The default style is loaded into the form before the preview is opened, so the preview
        /// shows the same template that printing uses.
        /// </summary>
        private void ribbonMenuButton6_Click(object sender, EventArgs e)
        {
            try
            {
                this.frmMainPresenter.GetRepeaterByName(Store.defaultItem, mPrintType);
                this.printView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        /// <summary>
        /// The settings dialog is modal. Whatever it saves is read again by PrintBySet and print()
        /// on their next run.
        /// </summary>
        private void ribbonMenuButton7_Click(object sender, EventArgs e)
        {
            using (frmPrintSet frmSet = new frmPrintSet(mPrintType))
            {
                frmSet.ShowDialog();
            }
        }

        /// <summary>
        /// The main print action first checks that the grid has rows, then loads the default style
        /// template into mprintRepeater, then routes through PrintBySet.
        /// </summary>
        private void ribbonMenuButton8_Click(object sender, EventArgs e)
        {
            try
            {
                // The check is made on the grid, while the table itself is built from
                // PrintItems.Instance, so the two are expected to hold the same items.
                if (dataGridView1.Rows.Count == 0)
                {
                    MessageBox.Show("所选择的商品为空!", AppInfo.AppName);
                    return;
                }
                this.frmMainPresenter.GetRepeaterByName(Store.defaultItem, mPrintType);
                PrintBySet();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        /// <summary>
        /// Opens the item picker. Chosen rows return through selItemInfo_SelectItemBackEvent. The
        /// picker receives the color mode, the inverse of chkEliminate, and the dtpTime value as
        /// text.
        /// </summary>
        private void pasteImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (frmSelItemInfo selItemInfo = new frmSelItemInfo(IsShowColor, !chkEliminate.Checked, dtpTime.Value.ToString()))
                {
                    // The handler is attached only while the dialog is open and detached once it
                    // closes, so the disposed picker keeps no reference to this form.
                    selItemInfo.SelectItemBackEvent += new SendData.SelectItemBack(selItemInfo_SelectItemBackEvent);
                    selItemInfo.ShowDialog();
                    selItemInfo.SelectItemBackEvent -= new SendData.SelectItemBack(selItemInfo_SelectItemBackEvent);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        private void pasteNewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The shared list is emptied first, so new items replace the current selection
                // rather than being added to it.
                PrintItems.Instance.CurrentPrintItemInfoList.Clear();
                // A new local GetItemInfoBll is created here. The form's itemInfoBll field is not
                // used for this query.
                GetItemInfoBll itemInfoBll = new GetItemInfoBll();
                // Color mode and the sub-number option both request the detailed item rows. Items
                // are filtered by branch and the dtpNewTime date.
                DataTable newitemDt = itemInfoBll.GetNewItem((IsShowColor || chkSubNo.Checked), AppInfo.BranchNo, dtpNewTime.Text);
                // If the query returns no rows, the list stays empty after the clear above and the
                // handler is not called.
                if (newitemDt.Rows.Count > 0)
                {
                    // Passes every returned row to the same handler that the item picker uses.
                    selItemInfo_SelectItemBackEvent(newitemDt.Select(), true);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        /// <summary>
        /// Loads items from a text file that the user chooses. GetTextData2 turns the file into a
        /// PrintItemInfoList, which is then bound to the grid.
        /// </summary>
        private void pasteOLEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog od = new OpenFileDialog())
                {
                    od.Filter = "(*.txt)|*.txt";
                    if (od.ShowDialog() == DialogResult.OK)
                    {
                        PrintItemInfoList printItemInfoList = GetTextData2(od.FileName);
                        // Setting DataSource to null first makes the grid rebind, even if the same
                        // list object is assigned again.
                        dataGridView1.DataSource = null;
                        dataGridView1.DataSource = printItemInfoList;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        /// <summary>
        /// Bulk-edits print counts through a dialog whose callback applies the new value. Nothing
        /// opens when the grid is empty.
        /// </summary>
        private void 批量修改打印份数ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView1.Rows.Count == 0)
                {
                    MessageBox.Show("没有数据", AppInfo.AppName);
                    return;
                }
                using (frmPrintModifyNum frm = new frmPrintModifyNum("批量修改打印份数"))
                {
                    // The callback is attached only for the life of the dialog and removed after
                    // ShowDialog returns.
                    frm.EventPrintModifyCallback += on批量修改打印份数ToolStripMenuItemCallback;
                    frm.ShowDialog();
                    frm.EventPrintModifyCallback -= on批量修改打印份数ToolStripMenuItemCallback;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        private void 导出为文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> exportList = new List<string>();
                // Every grid row is visited in display order, so the exported lines follow the
                // grid.
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    // The first cell is used by default. The version is read from
                    // CommOper.CurrVersion here, whereas newprintdataset checks the form's
                    // _currVersion.
                    var itemNo = dataGridView1.Rows[i].Cells[0].Value;
                    // The garment version exports the barcode column instead of the first cell.
                    if (CommOper.CurrVersion == "思迅eShop服装管理系统5")
                    {
                        itemNo = dataGridView1.Rows[i].Cells["条码"].Value;
                    }
                    // Blank or whitespace-only values are left out, so they produce no empty lines
                    // in the file.
                    if (!string.IsNullOrEmpty(itemNo.ToString().Trim()))
                    {
                        // Each exported line ends with a tab.
                        exportList.Add(MivinorCommon.utility.GetValidateData(TypeCode.String, itemNo, "") + "\t");
                    }
                }
                // An export with no usable values shows a prompt and writes no file.
                if (exportList.Count == 0)
                {
                    MessageBox.Show("导出列表为空！", AppInfo.AppName);
                    return;
                }
                using (SaveFileDialog od = new SaveFileDialog())
                {
                    od.Filter = "(*.txt)|*.txt";
                    // Cancelling the save dialog writes nothing, and the collected list is
                    // discarded.
                    if (od.ShowDialog() == DialogResult.OK)
                    {
                        FileIO.SetTxtData(exportList, od.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), AppInfo.AppName);
            }
        }

        #endregion
        #endregion
    }
    #endregion
}
