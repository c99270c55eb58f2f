/*
 * Business-layer entry points for the inventory-machine features: most methods hand their
 * arguments straight to ItemInfoDal and return its result unchanged. The exceptions are three list
 * builders and IsCanInventory. GetAutoItems, GetElementItems and GetKBItems turn DataTables into a
 * dictionary and two lists. A caller loads them and passes them into IsCanInventory, which checks
 * an item against them for a given sheet type and, for some types, asks the database through
 * IsManageStock. CreatePdjSheet is the only instance method, so it needs an ItemInfoBll object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using GarriVio.Mod;
using GarriVio.Dal;

namespace GarriVio.Bll
{
    public class ItemInfoBll
    {
        /// <summary>
        /// 获取商品列表
        /// </summary>
        public static List<ItemInfo> GetItemListByBranchNo(string branchNo)
        {
            return ItemInfoDal.GetItemListByBranchNo(branchNo);
        }

        /// <summary>
        /// 根据条码查询商品编码
        /// </summary>
        public static bool GetItemNoByBarcode(string barcode, ref string itemNo, ref bool bCut)
        {
            // The found item number and the cut flag come back through the ref parameters,
            // separately from the boolean return value.
            return ItemInfoDal.GetItemNoByBarcode(barcode, ref itemNo, ref bCut);
        }

        /// <summary>
        /// 盘点机上传商品资料
        /// </summary>
        /// <param name="qtyType"></param>
        /// <param name="itemSubNo"></param>
        /// <returns></returns>
        public static DataTable GetItemNo(string qtyType, string itemSubNo)
        {
            return ItemInfoDal.GetItemNo(qtyType, itemSubNo);
        }

        /// <summary>
        /// 获取套餐信息
        /// </summary>
        /// <param name="comb_itemno"></param>
        /// <returns></returns>
        public static DataTable GetItemComb(string comb_itemno)
        {
            return ItemInfoDal.GetItemComb(comb_itemno);
        }

        /// <summary>
        /// 获取盘点机单据号
        /// </summary>
        /// <param name="sheetno"></param>
        /// <returns></returns>
        public static DataTable GetPdjSheet(string sheetno)
        {
            return ItemInfoDal.GetPdjSheet(sheetno);
        }

        /// <summary>
        /// 获取盘点机逐件盘点错误日志
        /// </summary>
        /// <param name="sheetno"></param>
        /// <returns></returns>
        public static DataTable GetPdjErr(string sheetno)
        {
            return ItemInfoDal.GetPdjErr(sheetno);
        }

        /// <summary>
        /// 判断是否存满盘单据
        /// </summary>
        /// <returns></returns>
        public static DataTable ExistSheet()
        {
            return ItemInfoDal.ExistSheet();
        }

        /// <summary>
        /// 生成盘点机盘点数据单据
        /// </summary>
        /// <param name="sheetType"></param>
        /// <param name="branch_no"></param>
        /// <param name="suOrbranchNo"></param>
        /// <param name="dtDeatil"></param>
        /// <param name="sheet_no"></param>
        /// <returns></returns>
        public static bool CreateSheet(string sheetType, string branch_no, string suOrbranchNo, DataTable dtDeatil, ref string sheet_no)
        {
            // The number of the newly created sheet is written back to the caller through
            // sheet_no.
            return ItemInfoDal.CreateSheet(sheetType, branch_no, suOrbranchNo, dtDeatil, ref sheet_no);
        }

        /// <summary>
        /// 商品盘点机盘点入库
        /// </summary>
        /// <param name="suOrbranchNo"></param>
        /// <param name="dtDeatil"></param>
        /// <returns></returns>
        public static bool CreatePdjIn(string suOrbranchNo, DataTable dtDeatil)
        {
            return ItemInfoDal.CreatePdjIn(suOrbranchNo, dtDeatil);
        }

        /// <summary>
        /// 生成盘点机盘点数据单据
        /// </summary>
        /// <param name="sheetType"></param>
        /// <param name="branch_no"></param>
        /// <param name="suOrbranchNo"></param>
        /// <param name="CheckNo"></param>
        /// <param name="cBillNO"></param>
        /// <param name="ref_code"></param>
        /// <param name="ref_sheet_no"></param>
        /// <returns></returns>
        public System.Data.DataSet CreatePdjSheet(string sheetType, string branch_no, string suOrbranchNo, string CheckNo, string cBillNO, ref int ref_code, ref string ref_sheet_no)
        {
            try
            {
                // Unlike the static wrappers in this class, this data-layer call is an instance
                // method, so a new ItemInfoDal is created on every call.
                ItemInfoDal itemInfo = new ItemInfoDal();

                // The result code and the new sheet number come back through ref_code and
                // ref_sheet_no, alongside the returned DataSet.
                return itemInfo.CreatePdjSheet(sheetType, branch_no, suOrbranchNo, CheckNo, cBillNO, ref ref_code, ref ref_sheet_no);
            }
            catch (System.Exception ex)
            {
                // Any exception raised by the data layer is passed back up to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// 盘点机BS版本下载供应商
        /// </summary>
        /// <returns></returns>
        public static DataTable GetSupcustInfo()
        {
            return ItemInfoDal.GetSupcustInfo();
        }

        /// <summary>
        /// 盘点机BS版本下载供应商
        /// </summary>
        /// <returns></returns>
        public static DataTable GetSupcustInfoNew()
        {
            return ItemInfoDal.GetSupcustInfoNew();
        }

        /// <summary>
        /// 盘点机BS版本下载机构
        /// </summary>
        /// <returns></returns>
        public static DataTable GetBranchInfo(string branchno)
        {
            return ItemInfoDal.GetBranchInfo(branchno);
        }

        /// <summary>
        /// 设置被盘点商品是否可发生当前盘点业务
        /// </summary>
        /// <param name="sheetType"></param>
        /// <param name="itemNo"></param>
        /// <param name="autoDic"></param>
        /// <returns></returns>
        public static bool IsCanInventory(string sheetType, string itemNo, Dictionary<string, string> autoDic, List<string> eleList,List<string> kbList,out string msg)
        {
            // msg is cleared first, so it is empty whenever the method returns true.
            msg = string.Empty;
            // The mixed-sale check applies to every sheet type and runs before the sheet-type
            // filter below.
            if (eleList.Contains(itemNo))
            {
                msg = "商品【" + itemNo + "】为混售主商品，不能进行当前业务！";
                return false;
            }
            // Only these six sheet types get the further checks. Any other type passes as soon as
            // the mixed-sale check is cleared.
            if (new List<string>() { "DY", "OO", "IO", "YP", "AP" ,"PC"}.Contains(sheetType))
            {
                // autoDic is keyed by item number, which is the shape GetAutoItems builds.
                if (autoDic.ContainsKey(itemNo))
                {
                    msg = "商品【" + itemNo + "】为自动转货成分商品，不能进行当前业务！";
                    return false;
                }
                // The stock check and the bundle check are exclusive. PC sheets test kbList only,
                // while the other five types ask the database whether the item manages stock. For
                // example, an item that is in kbList still passes on a "DY" sheet if it manages
                // stock.
                if (sheetType != "PC")
                {
                    // This is the only check that reaches the database, and it happens once per
                    // call for the five non-PC types.
                    if (!IsManageStock(itemNo))
                    {
                        msg = "商品【" + itemNo + "】不管理库存，不能进行当前业务！";
                        return false;
                    }
                }
                else
                {
                    if (kbList.Contains(itemNo))
                    {
                        msg = "商品【" + itemNo + "】为捆绑主商品，不能进行当前业务！";
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 获取商品套餐标志
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public static string GetItemCombineSta(string itemNo)
        {
            return ItemInfoDal.GetItemCombineSta(itemNo);
        }

        /// <summary>
        /// 判断自动转货商品是否管理库存
        /// </summary>
        /// <param name="itemNo"></param>
        /// <returns></returns>
        public static bool IsManageStock(string itemNo)
        {
            return ItemInfoDal.IsManageStock(itemNo);
        }

        /// <summary>
        /// 获取自动转货商品清单
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetAutoItems()
        {
            // Maps each item_no to its comb_item_no, which matches the key that IsCanInventory
            // looks up in autoDic.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            DataTable dt = ItemInfoDal.GetAutoItems();
            // A null or empty table gives an empty dictionary, never null.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string combItemNo=SIString.TryStr(dt.Rows[i]["comb_item_no"]);
                    string itemNo=SIString.TryStr(dt.Rows[i]["item_no"]);
                    // Dictionary.Add throws ArgumentException if the table holds the same item_no
                    // twice, and that exception propagates out of this method.
                    dic.Add(itemNo,combItemNo);
                }
            }
            return dic;
        }

        /// <summary>
        /// 获取混售主商品清单
        /// </summary>
        /// <returns></returns>
        public static List<string> GetElementItems()
        {
            // Builds a plain list of item numbers for IsCanInventory's eleList. A null or empty
            // table gives an empty list, and repeated numbers are kept.
            List<string> list = new List<string>();
            DataTable dt = ItemInfoDal.GetElementItems();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string itemNo = SIString.TryStr(dt.Rows[i]["item_no"]);
                    list.Add(itemNo);
                }
            }
            return list;
        }


        /// <summary>
        /// 获取捆绑主定义的商品
        /// </summary>
        /// <returns></returns>
        public static List<string> GetKBItems()
        {
            // Same shape as GetElementItems. The resulting list is what IsCanInventory checks as
            // kbList on PC sheets.
            List<string> list = new List<string>();
            DataTable dt = ItemInfoDal.GetKBItems();
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string itemNo = SIString.TryStr(dt.Rows[i]["item_no"]);
                    list.Add(itemNo);
                }
            }
            return list;
        }
        
    }
}
