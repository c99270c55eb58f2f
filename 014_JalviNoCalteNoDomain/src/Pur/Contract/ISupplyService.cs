using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Pur.Contract
{
    /// <summary>
    /// Supplier lookups and status checks.
    /// </summary>
    public interface ISupplyService
    {
        /// <summary>
        /// 按供应商编号取得单一供应商
        /// </summary>
        /// <param name="supplyNo"></param>
        /// <returns></returns>
        t_bd_supcust_info GetSupply(string supplyNo);

        /// <summary>
        /// Lookup by supplier number. The Like variant matches part of the number.
        /// </summary>
        List<t_bd_supcust_info> GetSupplies(string supplyNo);
        List<t_bd_supcust_info> GetSuppliesLike(string supplyN);

        /// <summary> <para>描述: 检查业务状态是否冻结</para>
        /// </summary>
        /// <param name="supply"></param>
        /// <returns></returns>
        bool CheckIsFrozenBussiness(t_bd_supcust_info supply);

        /// <summary> <para>描述: 检查财务状态是否冻结</para>
        /// </summary>
        /// <param name="supply"></param>
        /// <returns></returns>
        bool CheckIsFrozenCapital(t_bd_supcust_info supply);

        /// <summary> <para>描述: 检查是否购销商</para>
        /// </summary>
        /// <param name="supply"></param>
        /// <returns></returns>
        bool CheckIsPurchaseSale(t_bd_supcust_info supply);

        /// <summary> <para>描述: 检查是否附属机构</para>
        /// </summary>
        /// <param name="supply"></param>
        /// <returns></returns>
        bool CheckIsJointVenture(t_bd_supcust_info supply);

        /// <summary> <para>描述: 检查是否合营公司</para>
        /// </summary>
        /// <param name="supply"></param>
        /// <returns></returns>
        bool CheckIsAffiliate(t_bd_supcust_info supply);
        
        /// <summary>
        /// 检查供应商、购销商或内部联营公司下是否存在未审核单据
        /// </summary>
        /// <param name="supcust_no"></param>
        /// <returns></returns>
        bool ExistsNotApproveSheet(string supcust_no,out string real_no);

        /// <summary>
        /// Same as ExistsNotApproveSheet, for joint-venture sheets. The matching sheet number is
        /// returned through real_no.
        /// </summary>
        bool ExistsNotApproveLYSheet(string supcust_no, out string real_no);
    }
}
