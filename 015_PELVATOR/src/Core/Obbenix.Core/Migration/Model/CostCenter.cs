/*
 * Cost center node that can hold child cost centers, forming a tree.
 */
using System.Collections.Generic;
using System.Linq;

namespace Obbenix.Core.Migration.Model
{
    public class CostCenter
    {
        public CostCenter(string code, string name, string comment, IEnumerable<CostCenter> costCenters = null)
        {
            Code = code;
            Name = name;
            Comment = comment;
            // Copies the given children into a new list, and null gives an empty list, so
            // CostCenters is never null.
            CostCenters = costCenters?.ToList() ?? new List<CostCenter>();
        }

        public string Code { get; }
        public string Name { get; }
        public string Comment { get; }
        public List<CostCenter> CostCenters { get; }
    }
}
