/*
 * Passes item imports and text exports straight through to the matching static methods of
 * ItemInfoAccessDal and adds no checks of its own. Each method returns that call's boolean and
 * lets any exception from it reach the caller.
 */
using System.Collections.Generic;
using GarriVio.AccessDal;
using GarriVio.Mod;
using GarriVio.Com;
using System.Data;

namespace GarriVio.AccessBll
{
    public class ItemInfoAccessBll
    {
        /// <summary>
        /// showProcessMethod may be null. When it is given, it is called once per item with a
        /// running count starting at 1, while the commands are built and before the database is
        /// touched.
        /// </summary>
        public static bool ImportItemList(List<ItemInfo> list, SetProgressValueDelegate showProcessMethod)
        {
            return ItemInfoAccessDal.ImportItemList(list,showProcessMethod);
        }

        public static bool DownLoadItem(List<ItemInfo> list, string saveFileName)
        {
            return ItemInfoAccessDal.DownLoadItem(list, saveFileName);
        }
        public static bool DownLoadItemList(List<ItemInfo> list, string saveFileName)
        {
            return ItemInfoAccessDal.DownLoadItemList(list, saveFileName);
        }
        public static bool DownLoadItemListNew(List<ItemInfo> list, string saveFileName)
        {
            return ItemInfoAccessDal.DownLoadItemListNew(list, saveFileName);
        }
        public static bool DownLoadSupcustOrBranch(DataTable dtList, string saveFileName)
        {
            return ItemInfoAccessDal.DownLoadSupcustOrBranch(dtList, saveFileName);
        }
         public static bool DownLoadSupcust(DataTable dtList, string saveFileName)
         {
             return ItemInfoAccessDal.DownLoadSupcust(dtList, saveFileName);
         }
         public static bool DownLoadBranch(DataTable dtList, string saveFileName)
         {
             return ItemInfoAccessDal.DownLoadBranch(dtList, saveFileName);
         }
    }
}
