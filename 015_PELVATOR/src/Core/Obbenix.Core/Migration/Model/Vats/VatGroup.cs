/*
 * Named group of Vat entries. The passed list is kept as it is, and null gives an empty list.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Migration.Model.Vats
{
    public class VatGroup
    {
        public VatGroup(string code, IList<Vat> vats = null)
        {
            Code = code;
            Vats = vats ?? new List<Vat>(); ;
        }

        public string Code { get; }
        public IList<Vat> Vats { get; }
    }
}
