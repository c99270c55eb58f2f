/*
 * Lists validation outcomes; with no explicit values, Fail is 0 and so is the default.
 */
using JalviNo.CalteNo.PublicComponent;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    public enum ValidateResultType
    {
        Fail,
        Success,
        AreaLogIn,
        MacNotFound,
        MacNotApproved,
        NotGrantInThisMac
    }
}
