/*
 * VAT code with a numeric id and a code string; VatPeriod keys its dictionaries by Vat, and Empty
 * uses id -1.
 */
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class Vat : ValueObject
    {
        public Vat(int id, string code)
        {
            this.Id = id;
            this.Code = code;
        }

        public int Id { get; }

        public string Code { get; }

        public static Vat Empty => new Vat(-1, string.Empty);
    }
}
