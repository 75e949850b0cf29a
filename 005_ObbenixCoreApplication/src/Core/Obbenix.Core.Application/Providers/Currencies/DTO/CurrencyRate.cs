/*
 * Rate valid from DateFrom onward, matched against transaction dates when calculating amounts.
 */
using System;

namespace Obbenix.Core.Application.Providers.Currencies.DTO
{
    public class CurrencyRate
    {
        public DateTime DateFrom { get; set; }
        public decimal Rate { get; set; }
    }
}
