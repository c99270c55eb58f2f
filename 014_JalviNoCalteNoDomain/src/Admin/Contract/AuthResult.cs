/*
 * Carries one authentication outcome: a result type, a message and the login OperContext, none of
 * which the empty constructor sets.
 */
using System;
using JalviNo.CalteNo.Entity;

namespace JalviNo.CalteNo.Domain.Admin.Contract
{
    public class AuthResult
    {
        public ValidateResultType Type;
        public string Message;
        public OperContext LoginUser;

        public AuthResult()
        {

        }
    }
}
