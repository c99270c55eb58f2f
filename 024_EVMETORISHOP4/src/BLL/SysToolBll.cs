using System.Collections.Generic;
using System.Linq;
using EVMETOR.ISHOP4.MODEL;
using JalviNo.CalteNo.Domain.Admin.Implement;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 待办提醒: the sheets waiting for the operator, counted by the domain's TipMessageService (which reads
    /// the approval settings trans_appr_hq / trans_appr_area and the operator's store rights itself).
    /// </summary>
    public static class SysToolBll
    {
        public static List<SysToolMod> GetToolList(string operId, string branchNo, string grantBranch, string tradeType, string dataGrant, string dataItemCls,
            string dataItemBrand, bool isArea, string apprHq, string apprOther, string branchArea)
        {
            return new TipMessageService().GetUnApproveSheetTip(operId, branchNo, tradeType, dataGrant, dataItemCls, dataItemBrand, isArea, branchArea)
                .Select(t => new SysToolMod
                {
                    ShowType = t.ShowType,
                    MenuID = t.MenuID,
                    MenuName = t.MenuName,
                    MenuUrl = t.MenuUrl,
                    IsShow = t.IsShow,
                    IsShowNum = t.IsShowNum,
                    MsgNum = t.MsgNum,
                    Param = t.Param
                }).ToList();
        }
    }
}
