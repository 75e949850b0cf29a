/*
 * Pairs an account code with a CurrencyData and compares by value: two instances are equal when
 * their codes match and their currencies are equal under CurrencyData's == operator. Equals treats
 * a null argument as Empty, so Empty itself compares equal to null.
 */
using System;


namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class AccountData
    {
        private AccountData()
        {
            // Empty gets CurrencyData.Empty rather than a null currency, so hashing Empty does not
            // dereference null.
            Currency = CurrencyData.Empty;
        }

        public AccountData(string code, CurrencyData currency)
        {
            Code = code;
            Currency = currency;
        }

        public CurrencyData Currency { get; private set; }
        public string Code { get; private set; }
        #region Operators
        public static AccountData Empty { get; private set; } = new AccountData();

        public static bool operator ==(AccountData v1, AccountData v2)
        {
            // When v1 is null, a non-null v2 answers through Equals(object), which compares it
            // with Empty.
            return ReferenceEquals(v1, null) ? ReferenceEquals(v2, null) || v2.Equals(v1) : v1.Equals(v2);
        }

        public static bool operator !=(AccountData v1, AccountData v2)
        {
            return !(v1 == v2);
        }

        public bool Equals(AccountData x, AccountData y)
        {
            return
                x.Code == y.Code &&
                x.Currency == y.Currency;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return Equals(this, Empty);

            return obj is AccountData && Equals(this, (AccountData)obj);
        }

        public override int GetHashCode()
        {
            return (((unchecked(17 * 23) + (Code?.GetHashCode() ?? 0)) * 23) + Currency.GetHashCode());
        }
        #endregion Operators


    }

}
