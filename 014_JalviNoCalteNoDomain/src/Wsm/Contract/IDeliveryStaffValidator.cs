/*
 * Declares delivery staff existence checks; with no access modifier the interface is internal.
 */
namespace JalviNo.CalteNo.Domain.Wsm.Contract
{
    interface IDeliveryStaffValidator
    {
        bool IsExisits(string deliveryStaffId);
        bool IsExisitsMilkAndBranch(string deliveryStaffId, string branch_no);
    }
}
