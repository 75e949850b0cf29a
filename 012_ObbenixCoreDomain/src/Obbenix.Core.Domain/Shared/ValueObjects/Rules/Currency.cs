/*
 * Currency value object whose code is upper-cased on creation, so Of("chf") and Of("CHF") hold the
 * same code; a null code throws in ToUpper. Undefined holds an empty code.
 */
using System;

namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class Currency : ValueObject
    {
        public static Currency Undefined { get; } = new UndefinedCurrency();

        private Currency(string code)
        {
            Code = code.ToUpper();
        }

        public string Code { get; }

        public static Currency Of(string code)
        {
          return new Currency(code);
        }

        private class UndefinedCurrency : Currency
        {
            public UndefinedCurrency() : base(string.Empty)
            {
            }
        }
    }
}
