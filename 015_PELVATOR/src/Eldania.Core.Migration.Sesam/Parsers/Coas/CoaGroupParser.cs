/*
 * Builds a group node of a chart-of-accounts tree from the current structure record and fills it
 * by parsing the group's first child together with that child's chain of siblings. When the group
 * has a compare code, the code is passed down to every descendant that has no compare code yet in
 * the parsing context, including descendants of nested groups. The structure record acts as a
 * cursor, so loading the child moves it to another record.
 */
using System.Collections.Generic;

using LORRADEX;

using Obbenix.Core.Migration.Model.Coas;

using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public class CoaGroupParser : CoaItemParser
    {
        protected override TzTreeItemType TreeItemType => TzTreeItemType.Group;

        protected override CoaItem Create(IAlibabaStruktur struktur, CoaItemInfo coaItemInfo, CoaParsingContext coaParsingContext)
        {
            var group = new CoaGroup(coaItemInfo, null);

            // Both values are read before LoadByKeyNr repositions the record on the child, after
            // which KeySohn and CompareID describe the child instead.
            var childKey = struktur.KeySohn;
            var compareCode = struktur.CompareID;

            if (childKey != 0)
            {
                struktur.LoadByKeyNr(childKey);
                var psr = coaParsingContext.CoaItemFactory.GetStrukturParser(struktur);
                if (psr != null)
                    group.CoaItems.AddRange(psr.Parse(struktur, coaParsingContext));

                if (!string.IsNullOrWhiteSpace(compareCode))
                {
                    ApplyCompareCode(group, compareCode, coaParsingContext);
                }
            }

            return group;
        }

        private void ApplyCompareCode(CoaGroup group, string comapreCode, CoaParsingContext coaParsingContext)
        {
            foreach (var item in group.CoaItems)
            {
                // Existing entries win. Inner groups finish their own Create first, so for a group
                // A holding group B, B's code reaches B's items and A's code only fills the gaps.
                if (!coaParsingContext.CoaCompareCodes.ContainsKey(item))
                {
                    coaParsingContext.CoaCompareCodes[item] = comapreCode;
                }

                if (item is CoaGroup subGroup)
                {
                    ApplyCompareCode(subGroup, comapreCode, coaParsingContext);
                }
            }
        }
    }
}
