/*
 * Holds a currency code and a key-currency flag, compared by value: equality needs both the code
 * and the flag to match, and the hash mixes both. A null argument to Equals(object) is compared as
 * Empty, so == treats null as equal to any instance matching Empty, whose code is null and flag
 * false.
 */
using System;


namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class CurrencyData
    {
        private CurrencyData()
        {
        }

        public CurrencyData(string code, bool isKeyCurrency)
        {
            Code = code;
            IsKeyCurrency = isKeyCurrency;
        }

        public string Code { get; private set; }
        public bool IsKeyCurrency { get; private set; }
        #region Operators
        public static CurrencyData Empty { get; private set; } = new CurrencyData();

        public static bool operator ==(CurrencyData v1, CurrencyData v2)
        {
            if (ReferenceEquals(v1, null))
                return ReferenceEquals(v2, null) || v2.Equals(null);
            return v1.Equals(v2);
        }

        public static bool operator !=(CurrencyData v1, CurrencyData v2)
        {
            return !(v1 == v2);
        }

        public bool Equals(CurrencyData x, CurrencyData y)
        {
            return
                x.Code == y.Code &&
                x.IsKeyCurrency == y.IsKeyCurrency;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return Equals(this, Empty);

            return obj is CurrencyData && Equals(this, (CurrencyData)obj);
        }

        public override int GetHashCode()
        {
            return (((unchecked(17 * 23) + (Code?.GetHashCode() ?? 0)) * 23) + IsKeyCurrency.GetHashCode());
        }
        #endregion Operators


    }

}
