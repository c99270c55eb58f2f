/*
 * Filters a list of branch records according to the running application version held in
 * GlobalVar.AppVersion. GetBranchInfo loads every branch through BranchDal. The caller then passes
 * that list into GetListMaxBranch to pick top-level branches, and into ListSonBranch to pick the
 * children of one chosen branch. Both filters test the same two version cases: a group of listed
 * version names and one further single name. For any version outside them, both return an empty
 * list.
 */
using System;
using System.Collections.Generic;
using GarriVio.Mod;
using GarriVio.Dal;
using GarriVio.Com;

namespace GarriVio.Bll
{
    public class BranchBll
    {
        /// <summary>
        /// 获取机构信息
        /// </summary>
        public static List<BranchInfo> GetBranchInfo()
        {
            return BranchDal.GetBranchInfo();
        }

        /// <summary>
        /// 获取即最大级的的机构(4级机构/或者没上级有下级的4级机构)
        /// </summary>
        /// <param name="listBranch"></param>
        /// <returns></returns>
        public static List<BranchInfo> GetListMaxBranch(List<BranchInfo> listBranch)
        {
            List<BranchInfo> ListBranchInfo = new List<BranchInfo>();
            // 服装和新天地，没有4级的，
            if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4") || GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4") || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5") || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统") || GlobalVar.AppVersion.Equals(EVMETORVersions.ESHOP_FS5_NAME) || GlobalVar.AppVersion.Equals(EVMETORVersions.ESHOP_CalteNo_NAME) || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5") || GlobalVar.AppVersion.Equals(EVMETORVersions.ESHOP_EBEAUTY5_5_NAME))
            {
                // For the first version group, a top-level branch is one whose Branch_no is
                // exactly four characters long; longer numbers are treated as its children in
                // ListSonBranch.
                foreach (BranchInfo bi in listBranch)
                {
                    if (bi.Branch_no.Length == 4)
                    {
                        ListBranchInfo.Add(bi);
                    }
                }
            }
            //其他版本的，返回二级机构和没有上级的三级机构
            else if (GlobalVar.AppVersion.Equals("思迅iShop管理系统3"))
            {
                // For this single version, top level means any branch whose Trade_type is not "5",
                // because ListSonBranch treats type "5" as a child of another branch.
                foreach (BranchInfo bi in listBranch)
                {
                    if (!bi.Trade_type.Equals("5"))
                    {
                        ListBranchInfo.Add(bi);
                    }
                }
            }
            // A version matching neither group skips both loops, so the caller receives an empty
            // list rather than null.
            return ListBranchInfo;
        }

        /// <summary>
        /// 按指定机构号获取下级机构信息
        /// </summary>
        /// <param name="listBranch"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        public static List<BranchInfo> ListSonBranch(List<BranchInfo> listBranch, string branchNo)
        {
            List<BranchInfo> ListBranchInfo = new List<BranchInfo>();
            // 服装和新天地，没有4级的，
            if (GlobalVar.AppVersion.Equals("思迅eShop服装管理系统4") || GlobalVar.AppVersion.Equals("思迅eShop商业管理系统4") || GlobalVar.AppVersion.Equals("思迅eShop美丽管家管理系统5") || GlobalVar.AppVersion.Equals("思迅eShop5商业管理系统") || GlobalVar.AppVersion.Equals(EVMETORVersions.ESHOP_FS5_NAME) || GlobalVar.AppVersion.Equals(EVMETORVersions.ESHOP_CalteNo_NAME) || GlobalVar.AppVersion.Equals("思迅eShop小象称重管理系统5") || GlobalVar.AppVersion.Equals(EVMETORVersions.ESHOP_EBEAUTY5_5_NAME))
            {
                foreach (BranchInfo bi in listBranch)
                {
                    // A child carries its parent's number as its first four characters, is longer
                    // than four, and has Trade_type "5" or "6". For branchNo "0001", a branch
                    // "000102" of type "5" is kept. The Length test comes first so that Substring
                    // never runs on a shorter number.
                    if (bi.Branch_no.Length > 4 && bi.Branch_no.Substring(0, 4).Equals(branchNo) && (bi.Trade_type == "5" || bi.Trade_type == "6"))
                    {
                        ListBranchInfo.Add(bi);
                    }
                }
            }
            //其他版本的，返回二级机构和没有上级的三级机构
            else if (GlobalVar.AppVersion.Equals("思迅iShop管理系统3"))
            {
                foreach (BranchInfo bi in listBranch)
                {
                    // Here the parent link is read from Branch_up. The parent itself is also
                    // returned when its own Trade_type is "3" or "4". Branch_up, Branch_no and
                    // Trade_type must be non-null, or the Equals calls throw.
                    if ((bi.Branch_up.Equals(branchNo) && bi.Trade_type.Equals("5")) || ((bi.Branch_no.Equals(branchNo) && (bi.Trade_type.Equals("3") || bi.Trade_type.Equals("4")))))
                    {
                        ListBranchInfo.Add(bi);
                    }
                }
            }
            return ListBranchInfo;
            
        }
    }
}
