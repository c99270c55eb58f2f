/*
 * Declares customer checks; ValidOverCredit's amount is optional and defaults to 0.
 */
namespace JalviNo.CalteNo.Domain.Wsm.Contract
{
    public interface ICustomerValidator
    {
        bool ValidOverCredit(string custId, decimal amt = 0);

        bool ValidFrozenOrder(string custId);

        bool ValidActiveCustom(string custId);
    }
}
