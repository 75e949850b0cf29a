/*
 * Internal VAT period whose start date is fixed at construction, exposing Vat entries as a
 * read-only list.
 */
using System;
using System.Collections.Generic;

namespace Obbenix.Core.Application.Providers.Vats.DTO
{
    internal class VatPeriod
    {
        public VatPeriod(DateTime dateFrom)
        {
            DateFrom = dateFrom;
        }

        public DateTime DateFrom { get; }
        public IReadOnlyList<Vat> Rate { get; }
    }
}
