/*
 * Declares a conversion of an Amount into a given Currency as of a date.
 */
using System;
using JalraRex.Action.Reports.VAT.VatCalulators.Model;

namespace JalraRex.Action.Reports.VAT.VatCalulators
{
    public interface ICurrencyConverter
    {
        Amount Convert(Amount amount, Currency currency, DateTime date);
    }
}
