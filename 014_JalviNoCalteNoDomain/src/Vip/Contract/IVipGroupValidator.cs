/*
 * Declares an existence check for a VIP group number that returns a message through err.
 */
namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    public interface IVipGroupValidator
    {
        bool IsVipGroupNoExist(string vipgroup_no, ref string err);
    }
}
