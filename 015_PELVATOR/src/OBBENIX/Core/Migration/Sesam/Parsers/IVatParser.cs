/*
 * Lists VAT periods under a cancellation token and resolves a VAT code to a rate for a given
 * linked item.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using System.Collections.Generic;
    using System.Threading;

    using Model.Vats;

    public interface IVatParser : ISesamDataParser
    {
        IReadOnlyList<VatPeriod> GetVatPeriods( CancellationToken cancellationToken );
        VatRate GetVatRate( string vatCode, IVatLinkedItem item );
    }
}
