/*
 * A dated item that accepts a VatRate; IVatParser.GetVatRate takes one as an argument.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using System;

    using Model.Vats;

    public interface IVatLinkedItem
    {
        DateTime Date { get; }

        void SetVatRate(VatRate vatRate);
    }
}
