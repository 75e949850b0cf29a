/*
 * Fiscal year record: an id and a period bounded by a start date and an end date.
 */
using System;

namespace Obbenix.Core.Server.Domain.FiscalYears.DTO
{
    public class FiscalYear
    {
        // Attributes
        public int Id {get;set;}
        public DateTime DateFrom {get;set;}
        public DateTime DateUntil {get;set;}
    }
}
