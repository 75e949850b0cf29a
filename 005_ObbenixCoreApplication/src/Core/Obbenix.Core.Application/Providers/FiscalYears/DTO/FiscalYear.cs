/*
 * Fiscal year identified by Id and bounded by settable DateFrom and DateUntil values.
 */
using System;

namespace Obbenix.Core.Application.Providers.FiscalYears.DTO
{
    public class FiscalYear
    {
        public int Id { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateUntil { get; set; }
    }
}
