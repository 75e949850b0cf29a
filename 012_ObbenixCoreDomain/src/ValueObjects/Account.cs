/*
 * Account value object pairing a code with its Currency, both stored as given. Undefined is one
 * shared instance with an empty code and Currency.Undefined.
 */
namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class Account : ValueObject
    {

        public static Account Undefined { get; } = new InternalUndefinedAccount();

        public Account(string code, Currency currency)
        {
            Code = code;
            Currency = currency;
        }

        public Currency Currency { get; }

        public string Code { get; }

        private class InternalUndefinedAccount : Account
        {
            public InternalUndefinedAccount() : base(string.Empty, Currency.Undefined)
            {
            }
        }
    }
}
