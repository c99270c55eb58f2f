/*
 * Builds the data for an admin home page: reminders for sheets awaiting approval, a system
 * announcement summary, and sales and VIP summary figures. The long GetUnApproveSheetTip overload
 * turns the operator's branch scope into a condition string and reads approval settings. It then
 * handles each reminder menu in turn: it checks the operator's menu rights, counts the pending
 * sheets, and adds a TipModData only when the count is positive. The one-argument overload and the
 * sales and VIP methods instead run stored procedures through _rep.Database.SqlQuery and map the
 * returned rows onto result objects. All paths share the helpers GetGrantMenuByoperId,
 * IsGrantMenuByoperId and FormatUrl.
 */
using JalviNo.CalteNo.Domain.Admin.Contract;
using JalviNo.CalteNo.Entity;
using JalviNo.CalteNo.Infrastructure.Repositories;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace JalviNo.CalteNo.Domain.Admin.Implement
{
    public partial class TipMessageService : ITipMessageService, IHomeSheetService
    {
        #region 提醒
        /// <summary>
        /// 获取未审核单据
        /// </summary>
        /// <param name="operId"></param>
        /// <param name="branch">门店编号</param>
        /// <param name="tradeType">业态类型 0零售1批发</param>
        /// <param name="isArea">是否区域经理</param>
        /// <param name="branchAreav">区域门店编号</param>
        /// <returns></returns>
        public List<TipModData> GetUnApproveSheetTip(string operId, string branch,string tradeType,string dataGrant, string dataItemClsv, string dataItemBrandv, bool isArea, string branchAreav)
        {
            // For area managers branchArea takes the area branch list; for everyone else it is
            // empty, so neither GetGrantBranch nor the price-sheet count below gets an area scope.
            // Example: isArea false and branchAreav "A1" gives branchArea "".
            string branchArea = isArea ? branchAreav : string.Empty;

            // The GrantBranch result decides whether the operator sees every branch (IsAllBranch)
            // or only some. Only in the second case is a branch filter built below.
            GrantBranch grantBranch = _operGrantSRV.GetGrantBranch(operId, branch, isArea, branchArea);

            // An empty builderWhere means no branch restriction. Otherwise it holds the condition
            // on column branch_no produced by GrantBranchConditionStr. Most of the counting
            // helpers below receive this same string, so changing it changes the scope of nearly
            // every reminder.
            string builderWhere = string.Empty;
            if (!grantBranch.IsAllBranch)
                builderWhere = grantBranch.GrantBranchConditionStr(string.Empty, "branch_no");

            #region ==参数取得==
            // These hold the two approval switches read below. Only the A102 reminder block uses
            // them: to decide whether it runs, and as the switch value passed to its counter.
            string sysVar_Hq = string.Empty;
            string sysVar_Area = string.Empty;


            if (isArea)
                branchArea = branchAreav;

            // An unset or empty "trans_appr_hq" value falls back to "1", so the A102 condition
            // treats the head-office switch as on unless it is explicitly configured otherwise.
            sysVar_Hq = GetSystemValByVarId("trans_appr_hq");
            if (sysVar_Hq == "")
                sysVar_Hq = "1";
            // Same fallback for "trans_appr_area": an empty value becomes "1", enabling the
            // area-manager path of the A102 check.
            sysVar_Area = GetSystemValByVarId("trans_appr_area");
            if (sysVar_Area == "")
                sysVar_Area = "1";

            #region 数据范围参数、角色定义数据权限，上面的builderWhere  优先根据累定义取权限
            // Normalises dataGrant. A "price_data_grant" setting of "0", or operId "1001", forces
            // "ALL". Otherwise "0" and "1" keep their value, and any other value becomes "ALL".
            // Example: dataGrant "2" gives "ALL". dataGrant must be non-null on this path, because
            // Equals is called on it.
            if (GetSystemValByVarId("price_data_grant") == "0" || operId == "1001")
            {
                dataGrant = "ALL";
            }
            else if (dataGrant.Equals("0"))
            {
                // dataItemClsv must be non-null here, because Trim is called on it. A blank value
                // or "all" in any letter case leaves dataGrant as "0" unchanged; the inner
                // assignment sets the same value again.
                if (!string.IsNullOrEmpty(dataItemClsv.Trim()) && !dataItemClsv.Trim().ToUpper().Equals("ALL"))
                {
                    dataGrant = "0";
                    dataItemClsv.Trim();
                }
            }
            else if (dataGrant.Equals("1"))
            {
                // Same pattern for brands: dataItemBrandv must be non-null, and dataGrant stays
                // "1" whichever way the test goes.
                if (!string.IsNullOrEmpty(dataItemBrandv.Trim()) && !dataItemBrandv.Trim().ToUpper().Equals("ALL"))
                {
                    dataGrant = "1";
                    dataItemBrandv.Trim();
                }
            }
            else
            {
                dataGrant = "ALL";
            }
            #endregion

            #endregion

            // Only reminders with a positive count are added, and they are added in block order,
            // so the list order follows the order of the blocks below. With no rights and no
            // pending sheets the method returns an empty list.
            List<TipModData> result = new List<TipModData>();

            // Each block below creates a fresh TipModData before filling it. Without that, an
            // object already added to result would be overwritten by the next reminder, because
            // the list holds references.
            TipModData tipData = new TipModData();
            // i_num receives each block's count, and a_num receives the counter's out string,
            // which is then passed on to FormatUrl for that block's link.
            int i_num = 0;
            #region A-市场组提示信息
            string a_num = "";

            //门店要货单
            tipData = new TipModData();
            // ShowType "2" is set on every reminder in this method, which matches the value set by
            // the stored-procedure overload.
            tipData.ShowType = "2";//门店要货单提醒 A201
            tipData.MenuID = "A201";
            tipData.MenuName = "分店要货单";
            // The rights record supplies both the permission test and the base menuUrl. When
            // IsGrantMenuByoperId rejects it, the count query for that menu is never run.
            OperationRights rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // Counts pending sheets of type code "DY" within builderWhere and branch. The
                // count becomes MsgNum, and a_num becomes the URL argument.
                i_num = GetPMSheetMaster("DY", builderWhere, 0, branch, out a_num);
                if (i_num > 0)
                {
                    // FormatUrl combines the rights menuUrl, the menu id and a_num into the link.
                    // MenuUrl is only set for reminders that will actually be added.
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //门店要货提醒
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "A401";
            tipData.MenuName = "门店要货提醒";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // GetDYSheetMaster takes only branch, not builderWhere, so this reminder ignores
                // the operator's branch grant condition.
                i_num = GetDYSheetMaster(branch, out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }

            //直调出库
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "A203";
            tipData.MenuName = "直调出库单";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // The GetIMSheetMaster calls (codes "DO", "DI", "AP", "IO", "OO") are scoped by
                // branch alone; builderWhere is not passed to them.
                i_num = GetIMSheetMaster("DO", 0, branch,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }

            //直调入库
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "A204";
            tipData.MenuName = "直调入库单";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                i_num = GetIMSheetMaster("DI", 0, branch,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }

            //直调申请
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "A202";
            tipData.MenuName = "店间直调申请单";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                i_num = GetIMSheetMaster("AP", 0, branch,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }

            //在门店登录时，直调审批提醒
            if (branch == "0000")
            {
                // Reached only when branch is "0000". The block then runs when the user is an area
                // manager with the area switch "1", or when the head-office switch is "1".
                // Example: isArea true, area "0", head office "1" gives (true && false) || true,
                // so the block runs.
                if ((isArea && sysVar_Area == "1") || sysVar_Hq == "1")
                {
                    tipData = new TipModData();
                    tipData.ShowType = "2";
                    tipData.MenuID = "A102";
                    tipData.MenuName = "店间直调审批提醒";
                    rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
                    if (IsGrantMenuByoperId(rightData))
                    {
                        // The switch handed to the counter follows the role, not the test above:
                        // area managers pass sysVar_Area, others pass sysVar_Hq. In the example
                        // above the counter therefore receives "0".
                        if (isArea)
                            i_num = GetIMAppSheetMaster("AP", builderWhere, isArea, sysVar_Area,out a_num);
                        else
                            i_num = GetIMAppSheetMaster("AP", builderWhere, isArea, sysVar_Hq, out a_num);
                        if (i_num > 0)
                        {
                            tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                            tipData.IsShowNum = true;
                            tipData.MsgNum = i_num.ToString();
                            tipData.IsShow = true;
                            result.Add(tipData);
                        }
                    }
                }
            }
            //转仓单
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "9303";
            tipData.MenuName = "转仓单";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // Sheet code "IO" for menu 9303 is counted with the branch-only GetIMSheetMaster,
                // like the direct-transfer blocks.
                i_num = GetIMSheetMaster("IO", 0, branch,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            #endregion

            #region B-采购、加工
            //采购订单提醒 2201
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "2201";
            tipData.MenuName = "采购订单";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // The purchase counts ("PO", "PI", "RO") pass both builderWhere and branch to
                // GetPMSheetMaster.
                i_num = GetPMSheetMaster("PO", builderWhere, 0, branch,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //采购收货提醒 2202
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "2202";
            tipData.MenuName = "采购收货单";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                i_num = GetPMSheetMaster("PI", builderWhere, 0, branch,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //采购退货提醒 2203
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "2203";
            tipData.MenuName = "采购退货";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                i_num = GetPMSheetMaster("RO", builderWhere, 0, branch,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            #endregion

            #region C-批发
            //批发订单提醒 5201
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "5201";
            tipData.MenuName = "批发订单";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // The wholesale counts ("SS", "SO", "RI") use GetWMSheetMaster with the same
                // builderWhere and branch arguments as the purchase blocks.
                i_num = GetWMSheetMaster("SS", builderWhere, 0, branch,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //批发销售提醒 5202
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "5202";
            tipData.MenuName = "批发销售单";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                i_num = GetWMSheetMaster("SO", builderWhere, 0, branch,out  a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    // Two statements share this line; the reminder is still added only when i_num
                    // is positive.
                    tipData.IsShow = true; result.Add(tipData);
                }
            }
            //批发退货提醒 5203
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "5203";
            tipData.MenuName = "批发退货单";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                i_num = GetWMSheetMaster("RI", builderWhere, 0, branch,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            #endregion

            #region D-财务
            //调价调价提醒 1202
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "1202";
            tipData.MenuName = "商品调价";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // This GetPriceSheetMaster overload is scoped by branch, isArea, operId and
                // branchArea rather than builderWhere, so it depends on the branchArea value
                // chosen at the top.
                i_num = GetPriceSheetMaster("PX", branch, 0, isArea, operId, branchArea, out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //促销方案提醒 3101
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "3101";
            tipData.MenuName = "促销方案";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // Promotion plans are counted with builderWhere only; neither branch nor trade
                // type reaches the counter.
                i_num = GetPlanMaster(builderWhere, 0,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //供应商费用  C302
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "C302";
            tipData.MenuName = "供应商费用";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // Supplier expense ("FG") is counted within builderWhere. The later
                // GetChargeMaster blocks ("PB", "FC", "RC", "NG") differ only in the code passed.
                i_num = GetChargeMaster("FG", builderWhere, 0, out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //供应商预付款  C301
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "C301";
            tipData.MenuName = "供应商预付款";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                i_num = GetChargeMaster("PB", builderWhere, 0,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //供应商结算  C306
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "C306";
            tipData.MenuName = "供应商结算";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // Supplier settlement uses GetRecpayGxMaster with code "CP" and the grant
                // condition.
                i_num = GetRecpayGxMaster("CP", builderWhere, 0, out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //客户费用  C202
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "C202";
            tipData.MenuName = "客户费用";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                i_num = GetChargeMaster("FC", builderWhere, 0, out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //客户预收款  C201
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "C201";
            tipData.MenuName = "客户预收款";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                i_num = GetChargeMaster("RC", builderWhere, 0, out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //客户结算  C203
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "C203";
            tipData.MenuName = "客户结算";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // Here the second argument is the raw branch number, whereas the franchise
                // settlement call to GetRecpayMaster passes builderWhere. The two settlement
                // reminders are therefore scoped differently.
                i_num = GetRecpayMaster("RP", branch, 0, out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }

            //扣率代销账款   C303
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "C303";
            tipData.MenuName = "扣率代销账款";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // Consignment ("DX") and joint-operation ("LY") accounts share GetRecpayLYMaster
                // and differ only in the code passed.
                i_num = GetRecpayLYMaster("DX", builderWhere, 0, out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //联营账款   C304
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "C304";
            tipData.MenuName = "联营账款";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                i_num = GetRecpayLYMaster("LY", builderWhere, 0, out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            #endregion

            #region E-加盟店
            //加盟店费用  C402
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "C402";
            tipData.MenuName = "加盟店费用";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                i_num = GetChargeMaster("NG", builderWhere, 0, out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            //加盟店结算  C403
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "C403";
            tipData.MenuName = "加盟店结算";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // Franchise settlement passes builderWhere in the same position where the customer
                // settlement block passes branch.
                i_num = GetRecpayMaster("ZP", builderWhere, 0, out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            #endregion

            #region F-其他
            //库存调整提醒 9301
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "9301";
            tipData.MenuName = "库存调整单";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                i_num = GetIMSheetMaster("OO", 0, branch,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }

            //成本调价提醒 9304
            tipData = new TipModData();
            tipData.ShowType = "2";
            tipData.MenuID = "9304";
            tipData.MenuName = "成本调价单";
            rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            if (IsGrantMenuByoperId(rightData))
            {
                // This price-sheet count uses the short overload with only builderWhere; unlike
                // the 1202 block, no area or operator arguments are passed.
                i_num = GetPriceSheetMaster("PC", builderWhere, 0,out a_num);
                if (i_num > 0)
                {
                    tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, a_num);
                    tipData.IsShowNum = true;
                    tipData.MsgNum = i_num.ToString();
                    tipData.IsShow = true;
                    result.Add(tipData);
                }
            }
            #endregion

            // Holds zero or more reminders, in block order, each with IsShow and IsShowNum set to
            // true.
            return result;
        }

        /// <summary>
        /// 获取未审核单据(调存储过程)
        /// </summary>
        /// <param name="operId"></param>
        /// <returns></returns>
        public List<TipModData> GetUnApproveSheetTip(string operId)
        {
            // The operator id is the only input. Branch scope, rights and counts are all resolved
            // by the stored procedure rather than by the helpers used in the other overload.
            SqlParameter[] pars = new SqlParameter[] {
                new SqlParameter("@oper_id", System.Data.SqlDbType.VarChar)
            };
            pars[0].Value = operId;

            // Each row returned by pr_get_sheet_notapprove becomes a reminder. No rights check or
            // positive-count filter is applied here, so a row with a null or zero num still
            // produces an entry with MsgNum "0".
            var data = _rep.Database.SqlQuery<TipModDataPrc>("exec dbo.pr_get_sheet_notapprove @oper_id", pars);
            // FormatUrl is applied per row after materialisation, using the row's menu_code as the
            // base URL and param as the argument.
            var tipRows = data.ToList().Select(q => new TipModData()
            {
                IsShow = true,
                IsShowNum = true,
                MsgNum = q.num.HasValue ? q.num.Value.ToString() : "0",
                MenuID = q.menu_id,
                MenuName = q.menu_name,
                MenuUrl = FormatUrl(q.menu_code,q.menu_id,q.param),
                ShowType = "2"
            }).ToList();

            return tipRows;
        }

        /// <summary>
        /// 取得消息信息
        /// </summary>
        /// <param name="operId"></param>
        /// <param name="tradeType">业态类型 0零售1批发</param>
        /// <param name="branch">门店编号</param>
        /// <returns></returns>
        public MailMsgData GetMailMsgs(string operId,string tradeType, string branch,bool isArea, string branchArea)
        {
            // Branch scope is taken from GetGrantBranch1 with a fixed "0" final argument. As in
            // the reminder method, builderWhere stays empty when all branches are granted.
            GrantBranch grantBranch = _operGrantSRV.GetGrantBranch1(operId, branch, isArea, branchArea, "0");
            string builderWhere = string.Empty;
            if (!grantBranch.IsAllBranch)
                builderWhere = grantBranch.GrantBranchConditionStr(string.Empty, "branch_no");
                    
            
            // The result is always returned, even without menu rights. In that case it carries
            // MsgNum "0" and no URL or message list.
            MailMsgData tipData = new MailMsgData();

            tipData.MenuID = "E202";
            tipData.MenuName = "系统公告";
            tipData.MsgNum = "0"; 

            OperationRights rightData = GetGrantMenuByoperId(operId, tradeType, tipData.MenuID);
            //操作权限判断
            if (IsGrantMenuByoperId(rightData))
            {
                //判断消息次数
                int count;
                // The out count, not the length of the returned list, becomes MsgNum, so the two
                // can differ if GetSysMsg reports them differently.
                List<t_sys_mailmsg_info> sysMsgs = GetSysMsg(operId, builderWhere, branch, out count);
                // No extra argument is passed, so the announcement link is built from menuUrl and
                // the menu id only.
                tipData.MenuUrl = FormatUrl(rightData.menuUrl, tipData.MenuID, null);
                tipData.MsgNum = count.ToString();
                if (count > 0)
                {
                    // MsgList is filled only when count is positive; otherwise it keeps the
                    // MailMsgData default.
                    tipData.MsgList = sysMsgs.Select(t => t.msg_subject).ToList();
                }
            }

            return tipData;
        }

        #endregion

       

        #region 销售统计

        /// <summary>
        /// 查询SaleStatistic 
        /// </summary>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate"></param>
        /// <returns>SaleStatistic</returns>
        public SaleStatistic SaleStatistics(DateTime beginDate, DateTime endDate, string branchNo)
        {
            // Order matters here: GetSaleJxcData fills result by reference, and GetSaleTarget
            // reads result.SaleAmt, so the target ratio must be computed after the sales data has
            // been loaded.
            SaleStatistic result = new SaleStatistic();
            //获取销售数据
            GetSaleJxcData(beginDate, endDate, branchNo, ref result);
            //醉购量
            result.SaleCount = GetSaleCount(beginDate, endDate, branchNo);
            //增加欠款
            result.IncreaseOweMoney = GetOweMoney(branchNo);
            //销售目标值
            result.ArriveSaleTargetRatio = GetSaleTarget(beginDate, endDate, branchNo, result.SaleAmt);
            return result;

        }

        /// <summary>
        /// 查询SaleStatistic 
        /// </summary>
        /// <param name="operId">操作员编号</param>
        /// <param name="dateFlag">0.今日，1.昨日，2.本月</param>
        /// <param name="branchNo"></param>
        /// <returns>SaleStatistic</returns>
        public SaleStatistic SaleStatistics(string operId,string dateFlag, string branchNo)
        {
            // Parameter order must match the positional names in the exec string below. @data_type
            // is fixed at "0" for this call.
            SqlParameter[] pars = new SqlParameter[] {
                new SqlParameter("@data_type", System.Data.SqlDbType.Char),
                new SqlParameter("@branch_no", System.Data.SqlDbType.VarChar),
                new SqlParameter("@day_flag", System.Data.SqlDbType.Char),
                new SqlParameter("@oper_id", System.Data.SqlDbType.VarChar)
            };
            pars[0].Value = "0";
            pars[1].Value = branchNo;
            pars[2].Value = dateFlag;
            pars[3].Value = operId;

            // The procedure returns item/value pairs. Each recognised item sets one property,
            // unrecognised items are ignored, and items that are absent leave the property at its
            // default. If an item repeats, the last row wins.
            var data = _rep.Database.SqlQuery<SaleTabResult>("exec pr_get_frame_saleinfo @data_type,@branch_no,@day_flag,@oper_id", pars).ToList();
            SaleStatistic result = new SaleStatistic();

            decimal _saleTem;

            foreach(var item in data)
            {
                // A null value counts as 0, so an item present with no value resets its property
                // to zero rather than being skipped.
                _saleTem = item.value == null ? 0 : item.value.Value;
                // Item names are matched after trimming surrounding spaces. item.item must be
                // non-null, because Trim is called on it.
                switch (item.item.Trim())
                {
                    case "sale_amt":
                        // Math.Round on a decimal with two places rounds half to even, so 2.345
                        // becomes 2.34 and 2.355 becomes 2.36.
                        result.SaleAmt = Math.Round(_saleTem, 2);
                        break;
                    case "profit_amt":
                        result.SaleSaleProfitAmt = Math.Round(_saleTem, 2);
                        break;
                    case "flow_cnt":
                        // Floor is applied before the cast, so 12.9 gives 12 and -1.5 gives -2.
                        result.SaleCount = (int)Math.Floor(_saleTem);
                        break;
                    case "cust_pay_amt":
                        result.IncreaseOweMoney = Math.Round(_saleTem, 2);
                        break;
                    case "year_aim_rate":
                        // The value is treated as a fraction: 0.1234 becomes "12.34%". The "f2"
                        // format uses the current culture's decimal separator.
                        result.ArriveSaleTargetRatio = string.Format("{0}%", (_saleTem * 100).ToString("f2"));
                        break;
                    default:
                        break;
                }
            }
            return result;

        }

        public VipSaleDTO GetVipSaleForChart(string operId, string dateFlag, string branchNo)
        {
            SqlParameter[] pars = new SqlParameter[] {
                new SqlParameter("@branch_no", System.Data.SqlDbType.VarChar),
                new SqlParameter("@day_flag", System.Data.SqlDbType.Char),
                new SqlParameter("@oper_id", System.Data.SqlDbType.VarChar)
            };
            pars[0].Value = branchNo;
            pars[1].Value = dateFlag;
            pars[2].Value = operId;

            // As above, parameter order must match the names in the exec string, and each returned
            // row is mapped by its trimmed item name.
            var data = _rep.Database.SqlQuery<SaleTabResult>("exec pr_get_frame_vip_saleinfo @branch_no,@day_flag,@oper_id", pars).ToList();
            VipSaleDTO result = new VipSaleDTO();

            decimal _saleTem;

            foreach (var item in data)
            {
                _saleTem = item.value == null ? 0 : item.value.Value;
                switch (item.item.Trim())
                {
                    case "new_vip":
                        // VIP counts are floored to whole numbers: 7.8 becomes 7.
                        result.new_vip = (int)Math.Floor(_saleTem);
                        break;
                    case "active_vip":
                        result.active_vip = (int)Math.Floor(_saleTem);
                        break;
                    case "vip_per_price":
                        // Per-VIP averages keep two decimals, rounded half to even, for example
                        // 15.125 becomes 15.12.
                        result.vip_per_price = Math.Round(_saleTem, 2);
                        break;
                    case "vip_per_qty":
                        result.vip_per_qty = Math.Round(_saleTem, 2);
                        break;
                    
                    default:
                        break;
                }
            }
            // Properties whose item was not returned by the procedure keep their VipSaleDTO
            // defaults.
            return result;

        }
        #endregion
    }
}
