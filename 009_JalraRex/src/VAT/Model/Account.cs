/*
 * Immutable account record holding an id, a code and a name.
 */
namespace JalraRex.Action.Reports.VAT.VatCalulators.Model
{
    public class Account : Obbenix.Core.Domain.Shared.ValueObjects.ValueObject
    {
        public Account(int id, string code, string name)
        {
            Id = id;
            Code = code;
            Name = name;
        }

        public int Id { get; }
        public string Code { get; }
        public string Name { get; }

        /// <summary>
        /// Sentinel with id -1 and blank code and name; a new instance is built on every access.
        /// </summary>
        public static Account Empty => new Account(-1, string.Empty, string.Empty);
    }
}
