/*
 * Checks that a delivery staff id exists and is in use, with an optional branch-prefix condition,
 * using its own repository.
 */
using System.Linq;
using JalviNo.CalteNo.Domain.Wsm.Contract;
using JalviNo.CalteNo.Infrastructure.Repositories;

namespace JalviNo.CalteNo.Domain.Wsm.Implement
{
    /// <summary>
    /// 送奶员验证 (t_rm_delivery_staff)
    /// </summary>
    public class DeliveryStaffValidator : IDeliveryStaffValidator
    {
        private readonly EvmetorRepository _rep = new EvmetorRepository();

        /// <summary>
        /// 送奶员存在且启用
        /// </summary>
        public bool IsExisits(string deliveryStaffId)
        {
            // An inactive staff row counts as missing.
            return _rep.t_rm_delivery_staff.Any(x => x.id == deliveryStaffId && x.is_use);
        }

        /// <summary>
        /// 送奶员存在、启用且属于该机构
        /// </summary>
        public bool IsExisitsMilkAndBranch(string deliveryStaffId, string branch_no)
        {
            // The branch is a prefix, so "01" accepts staff of "0101"; the id must also be active.
            return _rep.t_rm_delivery_staff.Any(x => x.id == deliveryStaffId && x.is_use && x.branch_no.StartsWith(branch_no));
        }
    }
}
