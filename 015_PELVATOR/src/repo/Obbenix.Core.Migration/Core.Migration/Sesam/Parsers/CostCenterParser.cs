/*
 * Turns a Sesam structure tree, stored as rows linked by first-child and next-sibling keys, into
 * nested cost centers. Parse works on one cursor object that LoadByKeyNr moves between rows. It
 * recurses into children and then into siblings, registers each cost center in the shared context
 * by code, and returns the current node followed by its later siblings.
 */
using System.Collections.Generic;

using LORRADEX;

using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Coas;
using Obbenix.Core.Migration.Sesam.Parsers.Coas;

using static Obbenix.Core.Migration.Sesam.Parsers.Coas.CoaParsingContext;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    public class CostCenterParser
    {
        public IEnumerable<CostCenter> Parse(IAlibabaStruktur struktur, CoaParsingContext coaParsingContext)
        {
            List<CostCenter> currents = new List<CostCenter>();

            string code = struktur.KeyId;
            // Trim drops the trailing gap when Bezeichnung2 is empty.
            string name = $"{struktur.Bezeichnung} {struktur.Bezeichnung2}".Trim();
            int typ = struktur.Typ;

            CostCenter cc;

            // are we dealing with an account?
            if (typ == 3 ||
                typ == 8)
            {
                // Types 3 and 8 take their name from the Konto looked up by the row's key; a
                // missing Konto throws.
                IAlibabaKonto konto = coaParsingContext.Mandant.GetKonto(code)
                                        ??
                                        throw new System.Exception("Internal Exception: this could not happen: Konto can not be loaded in importStruktur");

                name = $"{konto.Bezeichnung} {konto.Bezeichnung2}".Trim();
            }

            cc = new(code, name, string.Empty, null);
            currents.Add(cc);

            // A later row with the same code overwrites the earlier entry.
            coaParsingContext.CostCenterByCode[code] = cc;

            // Both links are read before any LoadByKeyNr call because loading the child moves the
            // shared cursor; zero means there is no link.
            int keySohn = struktur.KeySohn;
            int keyBruder = struktur.KeyBruder;

            // first child
            if (keySohn != 0)
            {
                _ = struktur.LoadByKeyNr(keySohn);
                var rowsCC = Parse(struktur, coaParsingContext);
                cc.CostCenters.AddRange(rowsCC);
            }

            // next brother
            if (keyBruder != 0)
            {
                _ = struktur.LoadByKeyNr(keyBruder);
                currents.AddRange(Parse(struktur, coaParsingContext));
            }

            // Example: row A with child B and sibling C returns [A, C], with B inside
            // A.CostCenters.
            return currents;
        }
    }
}
