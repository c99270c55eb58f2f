/*
 * Moves item data in two directions. ImportItemList replaces the goods table in the local Access
 * database with the given items, as one transaction run through Gfunc.accessDb.ExecuteOleDbTran.
 * The DownLoad methods copy items, or the leading columns of a supplier or branch DataTable, into
 * a new DataTable with a fixed column layout. They then pass it to DBFUility.SetTxtData with a
 * comma separator and one integer per column to write saveFileName. GlobalVar flags equal to "1"
 * zero out purchase prices or stock quantities, or choose the sub-number over the item number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data;
using GarriVio.Mod;
using GarriVio.Com;
using System.Windows.Forms;

namespace GarriVio.AccessDal
{
    public class ItemInfoAccessDal
    {
        public static bool ImportItemList(List<ItemInfo> list, SetProgressValueDelegate showProcessMethod)
        {
            bool result = false;

            List<CommandInfo> cmdList = new List<CommandInfo>();
            //第1步：删除原商品信息
            CommandInfo cmdinfo = new CommandInfo();
            // The delete goes first in the same command list, so the old and new goods commit or
            // roll back together.
            cmdinfo.CommandText = "delete from goods;";
            cmdList.Add(cmdinfo);

            //第2步：插入新的商品信息
            string sql = "INSERT INTO Goods(cbarcode,cgoodsid,cgoodsname,cunits,cspec,finprice,foutprice_2,foutprice_1,famount) \r\n                            VALUES(@cbarcode,@cgoodsid,@cgoodsname,@cunits,@cspec,@finprice,@foutprice_2,@foutprice_1,@famount)";

            // A flag counts as set only when it is exactly "1"; any other value, such as "0" or
            // "true", leaves prices and stock as they are.
            bool PriceDown = GlobalVar.PriceDown.Equals("1");
            bool StoreDown = GlobalVar.StoreDown.Equals("1");
             int j = 0;
            foreach (ItemInfo info in list)
            {
                j++;
                // An empty sub-number or "0" is replaced by Item_no. This changes the caller's
                // ItemInfo objects, so the change stays visible to anyone holding the same list.
                if (String.IsNullOrEmpty(info.Item_subno) || info.Item_subno.Equals("0"))
                {
                    info.Item_subno = info.Item_no;
                }

                // The conditional binds after ||, so the price is (PriceDown || Price > 1000000) ?
                // 0 : Price. For example, a Price of 1500000 is sent as 0, while 12.5 stays 12.5
                // unless PriceDown is set. Stock is capped the same way at 100000, and the two
                // sale prices ignore the flags. Placeholders are bound by position, so this array
                // order must match the VALUES list.
                OleDbParameter[] cmdParms = new OleDbParameter[]
                {
                    new OleDbParameter("@cbarcode",info.Item_no),
                    new OleDbParameter("@cgoodsid",info.Item_subno),
                    new OleDbParameter("@cgoodsname",info.Item_name),
                    new OleDbParameter("@cunits",info.Unit_no),
                    new OleDbParameter("@cspec",info.Item_size),
                    new OleDbParameter("@finprice",PriceDown || info.Price>1000000?0:info.Price),
                    new OleDbParameter("@foutprice_2",info.Sale_price>1000000?0:info.Sale_price),
                    new OleDbParameter("@foutprice_1",info.Base_price>1000000?0:info.Base_price),
                    new OleDbParameter("@famount",StoreDown || info.Stock_qty>100000?0:info.Stock_qty)
                };

                CommandInfo cmdInfo = new CommandInfo(sql, cmdParms);
                cmdList.Add(cmdInfo);

                // Progress runs from 1 to n while the commands are built, before any SQL runs, so
                // reaching n does not mean the rows are stored.
                if (showProcessMethod != null) showProcessMethod(j);
            }
            // True is returned whenever this call comes back without throwing.
            Gfunc.accessDb.ExecuteOleDbTran(cmdList);
            result = true;
            return result;
        }

        //删除本地商品库
        public static bool DeleteAllItems()
        {

            // Errors are logged through Gfunc.WriteLog and reported as false instead of being
            // thrown.
            try
            {
                string sql = "delete from goods";
                Gfunc.accessDb.ExecuteOleDb(sql);
                return true;
            }
            catch (Exception ex)
            {
                Gfunc.WriteLog(ex.Message);
            }
            return false;
        }


        public static bool DownLoadItem(List<ItemInfo> list, string saveFileName)
        {
            // Builds nine columns. The integer array passed to SetTxtData below has one entry per
            // column, in the same order.
            DataTable table = new DataTable();
            table.Columns.Add("商品编码", typeof(string));
            table.Columns.Add("商品名称", typeof(string));
            table.Columns.Add("商品单位", typeof(string));
            table.Columns.Add("盘点标记", typeof(char));
            table.Columns.Add("盘点数量", typeof(decimal));
            table.Columns.Add("参考数量", typeof(decimal));
            table.Columns.Add("单据标志", typeof(decimal));
            table.Columns.Add("进价", typeof(decimal));
            table.Columns.Add("销价", typeof(decimal));

            bool PriceDown = GlobalVar.PriceDown.Equals("1");
            bool StoreDown = GlobalVar.StoreDown.Equals("1");
            bool AllowSubNo = GlobalVar.AllowSubNo.Equals("1");
            foreach (ItemInfo info in list)
            {
                DataRow row = table.NewRow();
                // With AllowSubNo set, the code column takes Item_subno; otherwise it takes
                // Item_no.
                row[0] = AllowSubNo ? info.Item_subno : info.Item_no;
                row[1] = SIString.GetString(info.Item_name, 38);
                row[2] = info.Unit_no;
                row[3] = "0";  //0:新增，1：修改，2：调整，9：原始
                row[4] = 0M;
                // A quantity above 100000, or a set StoreDown flag, gives 0. For example, a
                // Stock_qty of 250000 is written as 0.
                row[5] = StoreDown || info.Stock_qty > 100000 ? 0 : info.Stock_qty;
                row[6] = 0M;
                row[7] = PriceDown || info.Price > 1000000 ? 0 : info.Price;
                row[8] = info.Sale_price > 1000000 ? 0 : info.Sale_price;
                table.Rows.Add(row);
            }

            DBFUility.SetTxtData(table, saveFileName, ",", new int[] { 18,40,4,1,8,8,4,8,8 });
            // Only this export calls Win32Uility.CloseCom after writing.
            Win32Uility.CloseCom();
            return true;
        }

        public static bool DownLoadItemList(List<ItemInfo> list, string saveFileName)
        {
            // Uses the same item mapping as DownLoadItem but with twelve columns. It adds an empty
            // order number, the item's Main_supcust and a code type of 0, and stores the mark as a
            // string.
            DataTable table = new DataTable();
            table.Columns.Add("单号", typeof(string));
            table.Columns.Add("供应商编码", typeof(string));
            table.Columns.Add("商品编码", typeof(string));
            table.Columns.Add("商品名称", typeof(string));
            table.Columns.Add("编码类型", typeof(int));
            table.Columns.Add("商品单位", typeof(string));
            table.Columns.Add("盘点标记", typeof(string));
            table.Columns.Add("盘点数量", typeof(decimal));
            table.Columns.Add("参考数量", typeof(decimal));
            table.Columns.Add("单据标志", typeof(int));
            table.Columns.Add("进价", typeof(decimal));
            table.Columns.Add("销价", typeof(decimal));
            
            bool PriceDown = GlobalVar.PriceDown.Equals("1");
            bool StoreDown = GlobalVar.StoreDown.Equals("1");

            bool AllowSubNo = GlobalVar.AllowSubNo.Equals("1");

            foreach (ItemInfo info in list)
            {
                DataRow row = table.NewRow();
                row[0] = "";
                row[1] = info.Main_supcust;
                row[2] = AllowSubNo ? info.Item_subno : info.Item_no;
                row[3] = SIString.GetString(info.Item_name, 38);
                row[4] = 0;
                row[5] = info.Unit_no;
                row[6] = "0";  //0:新增，1：修改，2：调整，9：原始
                row[7] = 0M;
                row[8] = StoreDown || info.Stock_qty > 100000 ? 0 : info.Stock_qty;
                row[9] = 0M;
                row[10] = PriceDown || info.Price > 1000000 ? 0 : info.Price;
                row[11] = info.Sale_price>1000000?0:info.Sale_price;
                table.Rows.Add(row);
            }

            // Twelve integers, one per column of the table above, in order.
            DBFUility.SetTxtData(table, saveFileName, ",", new int[] { 12, 10, 30, 40, 1, 8, 1, 8, 8, 4, 8, 8 });

            return true;

        }

        public static bool DownLoadItemListNew(List<ItemInfo> list, string saveFileName)
        {
            // Extends DownLoadItemList with a column holding Item_subno, passed through
            // SIString.GetString with 15, right after the chosen code, giving thirteen columns.
            DataTable table = new DataTable();
            table.Columns.Add("单号", typeof(string));
            table.Columns.Add("供应商编码", typeof(string));
            table.Columns.Add("商品编码", typeof(string));
            table.Columns.Add("自编码", typeof(string));
            table.Columns.Add("商品名称", typeof(string));
            table.Columns.Add("编码类型", typeof(int));
            table.Columns.Add("商品单位", typeof(string));
            table.Columns.Add("盘点标记", typeof(string));
            table.Columns.Add("盘点数量", typeof(decimal));
            table.Columns.Add("参考数量", typeof(decimal));
            table.Columns.Add("单据标志", typeof(int));
            table.Columns.Add("进价", typeof(decimal));
            table.Columns.Add("销价", typeof(decimal));

            bool PriceDown = GlobalVar.PriceDown.Equals("1");
            bool StoreDown = GlobalVar.StoreDown.Equals("1");
            bool AllowSubNo = GlobalVar.AllowSubNo.Equals("1");

            foreach (ItemInfo info in list)
            {
                DataRow row = table.NewRow();
                row[0] = "";
                row[1] = info.Main_supcust;
                // With AllowSubNo set, this column and the next both carry Item_subno.
                row[2] = AllowSubNo ? info.Item_subno : info.Item_no;
                row[3] = SIString.GetString(info.Item_subno,15);
                row[4] = SIString.GetString(info.Item_name, 38);
                row[5] = 0;
                row[6] = info.Unit_no;
                row[7] = "0";  //0:新增，1：修改，2：调整，9：原始
                row[8] = 0M;
                row[9] = StoreDown || info.Stock_qty > 100000 ? 0 : info.Stock_qty;
                row[10] = 0M;
                row[11] = PriceDown || info.Price > 1000000 ? 0 : info.Price;
                row[12] = info.Sale_price > 1000000 ? 0 : info.Sale_price;
                table.Rows.Add(row);
            }

            // Thirteen integers, matched to the columns in order.
            DBFUility.SetTxtData(table, saveFileName, ",", new int[] { 12, 10, 30,15,40, 3,  14, 1, 8, 8, 4, 8, 8 });

            return true;

        }
        /// <summary>
        /// 生成供应商或部门的txt文本
        /// </summary>
        /// <param name="dtList"></param>
        /// <param name="saveFileName"></param>
        /// <returns></returns>
        public static bool DownLoadSupcustOrBranch(DataTable dtList, string saveFileName)
        {
            // Copies only the first two columns of each input row, trimmed. DBNull cells become
            // empty strings because DBNull.ToString returns "". An input with fewer than two
            // columns throws.
            DataTable table = new DataTable();
            table.Columns.Add("编码", typeof(string));
            table.Columns.Add("名称", typeof(string));

            for (int i = 0; i < dtList.Rows.Count; i++)
            {
                DataRow row = table.NewRow();
                row[0] = dtList.Rows[i][0].ToString().Trim();
                row[1] = dtList.Rows[i][1].ToString().Trim();
                table.Rows.Add(row);
            }

            DBFUility.SetTxtData(table, saveFileName, ",", new int[] { 10, 60 }); 

            return true;

        }
        /// <summary>
        /// 生成供应商的txt文本
        /// </summary>
        public static bool DownLoadSupcust(DataTable dtList, string saveFileName)
        {
            // Same as DownLoadSupcustOrBranch, plus a third column taken from the input's third
            // column.
            DataTable table = new DataTable();
            table.Columns.Add("编码", typeof(string));
            table.Columns.Add("名称", typeof(string));
            table.Columns.Add("助记码", typeof(string));

            for (int i = 0; i < dtList.Rows.Count; i++)
            {
                DataRow row = table.NewRow();
                row[0] = dtList.Rows[i][0].ToString().Trim();
                row[1] = dtList.Rows[i][1].ToString().Trim();
                row[2] = dtList.Rows[i][2].ToString().Trim();
                table.Rows.Add(row);
            }

            DBFUility.SetTxtData(table, saveFileName, ",", new int[] {10,60,30 }); 

            return true;

        }

        /// <summary>
        /// 生成部门的txt文本
        /// </summary>
        /// <param name="dtList"></param>
        /// <param name="saveFileName"></param>
        /// <returns></returns>
        public static bool DownLoadBranch(DataTable dtList, string saveFileName)
        {
            // Produces the same two-column output as DownLoadSupcustOrBranch.
            DataTable table = new DataTable();
            table.Columns.Add("编码", typeof(string));
            table.Columns.Add("名称", typeof(string));

            for (int i = 0; i < dtList.Rows.Count; i++)
            {
                DataRow row = table.NewRow();
                row[0] = dtList.Rows[i][0].ToString().Trim();
                row[1] = dtList.Rows[i][1].ToString().Trim();
                table.Rows.Add(row);
            }

            DBFUility.SetTxtData(table, saveFileName, ",", new int[] { 10, 60 });

            return true;

        }
    }
}
