/*
 * Base class for all chart-of-accounts item parsers, using a template method. Parse copies the
 * fields of the current structure record into a CoaItemInfo and has the subclass Create build the
 * concrete item. It then records the item in the parsing context by code, by compare code and
 * under up to two counter codes. Finally it follows the KeyBruder link and parses the next sibling
 * recursively, so one call returns this item followed by all its later siblings. Subclasses may
 * move the shared record inside Create.
 */
using System.Collections.Generic;

using LORRADEX;

using Obbenix.Core.Migration.Model.Coas;

using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public abstract class CoaItemParser
    {
        protected abstract TzTreeItemType TreeItemType { get; }

        protected abstract CoaItem Create(IAlibabaStruktur struktur, CoaItemInfo coaItemInfo, CoaParsingContext coaParsingContext);

        public IEnumerable<CoaItem> Parse(IAlibabaStruktur struktur, CoaParsingContext coaParsingContext)
        {
            var result = new List<CoaItem>();
            // Every field, KeyBruder included, is read before Create runs, because a group's
            // Create loads its child and moves the record.
            var code = struktur.KeyId;
            var coaName = CoaHelper.GetCoaName(struktur.Bezeichnung, struktur.Bezeichnung2);
            var compareCode = struktur.CompareID;
            var note = string.Empty;
            var child = struktur.KeyBruder;
            var counterCode1 = struktur.Zaehler1;
            var counterCode2 = struktur.Zaehler2;
            var operation1 = struktur.ZaehlerTyp1;
            var operation2 = struktur.ZaehlerTyp2;
            var borrowerAccount = false;

            var coaItemInfo = new CoaItemInfo(code, coaName.Name, coaName.Name2, coaName.NameIfNegativeBalance, struktur.FlagNeueSeite, struktur.AbstandVorher, struktur.Unsichtbar, borrowerAccount, note, struktur.IstHaben, coaParsingContext.AccountArea);

            var coaItem = Create(struktur, coaItemInfo, coaParsingContext);
            // The indexer overwrites, so a later record with the same KeyId replaces the earlier
            // entry.
            coaParsingContext.CoaByCode[code] = coaItem;

            if (!string.IsNullOrEmpty(compareCode))
            {
                // Dictionary Add throws if this item already has an entry.
                coaParsingContext.CoaCompareCodes.Add(coaItem, compareCode);
            }

            CheckCounter(coaParsingContext, coaItem, counterCode1, operation1);
            CheckCounter(coaParsingContext, coaItem, counterCode2, operation2);

            result.Add(coaItem);

            // Each sibling adds one recursion level, and a zero key ends the chain. An unsupported
            // sibling is skipped by the factory, and a null parser stops the chain.
            if (child != 0)
            {
                struktur.LoadByKeyNr(child);
                var psr = coaParsingContext.CoaItemFactory.GetStrukturParser(struktur);
                if (psr != null)
                {
                    result.AddRange(psr.Parse(struktur, coaParsingContext));
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the items that contribute to each counter code, creating the list on first use.
        /// Any nonzero operation marks the item as negated, so ZaehlerTyp1 = 1 gives negate true
        /// and 0 gives false.
        /// </summary>
        private void CheckCounter(CoaParsingContext coaParsingContext, CoaItem coaItem, string counterCode, short operation)
        {
            if (string.IsNullOrWhiteSpace(counterCode))
            {
                return;
            }

            if (!coaParsingContext.CounterCodeCounterDetails.TryGetValue(counterCode, out var counterDetails))
            {
                coaParsingContext.CounterCodeCounterDetails[counterCode] = counterDetails = new List<CoaCounter.CounterDetail>();
            }

            var negate = operation != 0;
            counterDetails.Add(new CoaCounter.CounterDetail(negate, coaItem));
        }
    }
}
