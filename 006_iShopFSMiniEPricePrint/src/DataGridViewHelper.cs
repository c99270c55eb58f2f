/*
 * Builds the two column sets of the price-tag screens: the all-text columns of the print data
 * table, and the bound text-box columns of the main item grid. Both come from fixed name arrays,
 * so an entry's position in its array is the column's position in the result. The print set uses
 * plain data column names. Each grid column pairs a Chinese header with the PrintItemInfo property
 * it binds to.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace iShopFSMini.EPricePrint
{
    public class DataGridViewHelper
    {
        /// <summary>
        /// 打印数据集的列, all text. The first eighteen are in the order the sample rows fill them
        /// by index.
        /// </summary>
        public static DataColumn[] CreatePrintColumns()
        {
            // New names belong after the eighteenth entry, so the sample rows that fill columns by
            // index keep landing in the right columns.
            string[] names = {
                "item_no", "item_barcode", "item_name", "unit_no", "item_size", "product_area", "sale_price", "item_subno",
                "vip_price", "spec_price", "item_brandname", "main_supcust", "vip_price2", "vip_price3", "vip_price4", "vip_price5",
                "sales_begin_date", "sales_end_date",
                "base_price", "plus_price", "tags_price", "item_brand", "sub_no", "supcust_no", "item_supcust", "item_clsno",
                "item_clsname", "color_code", "size_code", "large_qty", "purchase_spec", "pick_qty", "source_qty", "branch_name",
                "build_date", "memo", "print_date", "print_time", "print_num", "min_qty", "max_qty", "valid_days", "vip_acc_flag",
                "pro_code1", "pro_code2", "pro_code3", "pro_code4", "pro_code5", "pro_code6", "pro_code7", "pro_code8", "pro_code9",
                "safe_standard", "exec_standard", "inside_metrial", "metrial_no", "year_no", "season_name", "model", "item_level" };
            List<DataColumn> columns = new List<DataColumn>();
            foreach (string name in names)
                columns.Add(new DataColumn(name, typeof(string)));
            return columns.ToArray();
        }

        /// <summary>
        /// 主界面商品列, bound to PrintItemInfo; hideSubNo hides the sub-code column.
        /// </summary>
        public static DataGridViewColumn[] CreateGridViewColumnsMainForm(bool hideSubNo)
        {
            // Each row is a header and a bound property. The header is also used as the column
            // Name, so headers must stay unique. 计价方式 has an empty property, so it is bound to
            // nothing and its cells stay empty.
            string[,] defs = {
                { "货号", "item_no" }, { "自编码", "item_subno" }, { "条码", "item_barcode" }, { "商品名称", "item_name" },
                { "单位", "unit_no" }, { "规格", "item_size" }, { "原产地", "product_area" }, { "零售价", "sale_price" },
                { "会员价", "vip_price" }, { "会员价2", "vip_price2" }, { "会员价3", "vip_price3" }, { "会员价4", "vip_price4" },
                { "会员价5", "vip_price5" }, { "特价", "spec_price" }, { "促销起始日期", "sales_begin_date" },
                { "促销结束日期", "sales_end_date" }, { "品牌", "item_brand" }, { "供应商", "main_supcust" },
                { "供应商编码", "supcust_no" }, { "供应商助记码", "item_supcust" }, { "创建日期", "build_date" },
                { "打印日期", "print_date" }, { "备注", "memo" }, { "计价方式", "" }, { "打印份数", "print_num" } };
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            for (int i = 0; i < defs.GetLength(0); i++)
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                col.Name = defs[i, 0];
                col.HeaderText = defs[i, 0];
                col.DataPropertyName = defs[i, 1];
                columns.Add(col);
            }
            // Index 1 is the 自编码 column; inserting a row before it in defs would make hideSubNo
            // hide a different column.
            columns[1].Visible = !hideSubNo;
            return columns.ToArray();
        }
    }
}
