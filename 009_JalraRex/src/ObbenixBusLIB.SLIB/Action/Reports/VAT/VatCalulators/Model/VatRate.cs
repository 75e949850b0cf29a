/*
 * The rate in force for one Vat in a period, plus whether it is input tax; Empty is rate 0/0 on
 * Vat.Empty and not input tax.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class VatRate : ValueObject
    {
        public VatRate(Vat vat, Rate rate, bool isInputTax)
        {
            Vat = vat;
            Rate = rate;
            IsInputTax = isInputTax;
        }

        public static VatRate Empty => new VatRate(Vat.Empty, Rate.Empty, false);

        public Vat Vat { get; }

        public Rate Rate { get; }

        public bool IsInputTax { get; }
    }
}
