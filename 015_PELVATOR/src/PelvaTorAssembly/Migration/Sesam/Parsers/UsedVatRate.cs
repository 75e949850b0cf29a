using Obbenix.Core.Migration.Model.Vats;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    /// <summary>
    /// Item that holds <see cref="VatRate"/> linked with <see cref="IVatLinkedItem"/>.
    /// </summary>
    public class UsedVatRate
    {
        /// <summary>
        /// Initializes a new instance of <see cref="UsedVatRate"/>.
        /// </summary>
        /// <param name="vatRate"> The <see cref="VatRate"/> that should be linked. </param>
        /// <param name="vatLinkedItem"> The <see cref="IVatLinkedItem"/> the <see cref="VatRate"/> is linked with. </param>
        public UsedVatRate(VatRate vatRate, IVatLinkedItem vatLinkedItem)
        {
            VatRate = vatRate;
            VatLinkedItem = vatLinkedItem;
        }

        /// <summary>
        /// The linked <see cref="VatRate"/>.
        /// </summary>
        public VatRate VatRate { get; }

        /// <summary>
        /// The linked <see cref="IVatLinkedItem"/>.
        /// </summary>
        public IVatLinkedItem VatLinkedItem { get; }
    }
}
