using EVMETOR.ISHOP4.MODEL;

namespace EVMETOR.ISHOP4.BLL
{
    /// <summary>
    /// 计次方案 checks (t_rm_vip_storedinfo, the cards' plans t_rm_vip_stored, the packages t_rm_vip_stored_package).
    /// </summary>
    public class RmVipStoredBll
    {
        public t_rm_vip_storedinfo GetSingle(string serverNo)
        {
            return RmSql.Model<t_rm_vip_storedinfo>(BdSql.First(RmSql.Query("select * from t_rm_vip_storedinfo where server_no = @p0", serverNo)));
        }

        /// <summary>
        /// The login may change the plan: head office any, a branch its own plans, an area manager the plans of his
        /// area's branches.
        /// </summary>
        public bool CanModify(string serverNo, string loginBranch, string tradeType, string operId, bool isAreaOper, string areaNo)
        {
            string owner = RmSql.Str(RmSql.Scalar("select branch_no from t_rm_vip_storedinfo where server_no = @p0", serverNo));
            if (owner == "" || tradeType == "0") return true;
            if (isAreaOper) return RmSql.Any("select 1 from t_bd_branch_info where branch_no = @p0 and branch_clsno like @p1", owner, (areaNo ?? "") + "%");
            return owner == loginBranch;
        }

        /// <summary>More than one plan has the number.</summary>
        public bool IsDuplicate(string serverNo)
        {
            return System.Convert.ToInt32(RmSql.Scalar("select count(1) from t_rm_vip_storedinfo where server_no = @p0", serverNo)) > 1;
        }

        /// <summary>A package (t_rm_vip_stored_package) uses the plan.</summary>
        public bool IsReference(string serverNo)
        {
            return RmSql.Any("select 1 from t_rm_vip_stored_package where server_no = @p0", serverNo);
        }

        /// <summary>Cards hold the plan (in the branch, "" any).</summary>
        public bool IsJCPlanExist(string serverNo, string branchNo)
        {
            return RmSql.Any("select 1 from t_rm_vip_stored where server_no = @p0 and (@p1 = '' or branch_no = @p1)", serverNo, branchNo ?? "");
        }

        /// <summary>The plan is in a package or held by cards.</summary>
        public bool IsJCPlanLinkJCPackage(string serverNo)
        {
            return IsReference(serverNo) || IsJCPlanExist(serverNo, "");
        }

        /// <summary>Plans of the count type exist.</summary>
        public bool IsJCTypeExistsInJiCiPlan(string typeId)
        {
            return RmSql.Any("select 1 from t_rm_vip_storedinfo where server_id = @p0", typeId);
        }
    }
}
