/*
 * Vat record with a code, a description and an IsInclusive flag, all fixed by the constructor.
 */
namespace Obbenix.Core.Migration.Model
{
    public class Vat
    {
        public Vat(string code, string description, bool isInclusive)
        {
            Code = code;
            Description = description;
            IsInclusive = isInclusive;
        }

        public string Code { get; }
        public string Description { get; }
        public bool IsInclusive { get; }
    }
}
