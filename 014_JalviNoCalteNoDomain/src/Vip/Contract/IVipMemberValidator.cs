/*
 * Declares a single existence check for a VIP member, keyed by card_id.
 */
namespace JalviNo.CalteNo.Domain.Vip.Contract
{
    public interface IVipMemberValidator
    {
        bool IsExisits(string card_id);
    }
}
