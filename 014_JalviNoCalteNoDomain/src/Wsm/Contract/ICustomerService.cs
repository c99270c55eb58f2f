/*
 * Declares customer lookups over t_bd_supcust_info by exact or partial number, plus frozen-status
 * checks. It also returns lists of supcust identifiers for a branch or for lower-level branches.
 */
using JalviNo.CalteNo.Domain.Common.Contract;
using JalviNo.CalteNo.Domain.Core;
using JalviNo.CalteNo.Entity;
using System.Collections.Generic;

namespace JalviNo.CalteNo.Domain.Wsm.Contract
{
    public interface ICustomerService
    {
        /// <summary>
        /// 按客户编号取得单一客户
        /// </summary>
        /// <param name="supplyNo"></param>
        /// <returns></returns>
        t_bd_supcust_info GetCustomer(string supplyNo);

        List<t_bd_supcust_info> GetCustomers(string supplyNo);
        List<t_bd_supcust_info> GetCustomersLike(string supplyN);
        /// <summary>
        /// isHeadquarters tells the method whether CurrentBranchNo is treated as headquarters; it
        /// returns string identifiers, not entities.
        /// </summary>
        List<string> GetSupcustInfo(string CurrentBranchNo, bool isHeadquarters);
        bool CheckIsFrozenBussiness(t_bd_supcust_info supply);

        bool CheckIsFrozenCapital(t_bd_supcust_info supply);

        List<string> GetLowerLevelSupcustInfo(List<string> lowerLevelBranches);
    }
}
