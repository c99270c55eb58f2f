/*
 * Declares VIP setting getters. Several take the current operator, branch and area, and some pass
 * extra results back through ref parameters.
 */
namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    public interface IVipSettingService
    {
        string IsVipManageByAreaActive(string currentOperId, string currentBranchNo, bool isAreaLogin, string currentAreaNo);
        bool UseProp(int annex_property, ref string propName);
        /// <summary>
        /// Returns a string and separately sets isActive by ref.
        /// </summary>
        string VipBranchGroupActive(string currentOperId, string currentBranchNo, ref bool isActive);
        bool VipManageByArea();
        bool VipPlusAutoUpgradeCardType();
        bool VipPlusAutoDownCardType();
    }
}
