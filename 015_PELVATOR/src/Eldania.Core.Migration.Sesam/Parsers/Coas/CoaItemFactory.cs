/*
 * Chooses the parser for the current structure record by its numeric type code. For a type with no
 * parser, it logs a warning and moves the record to its next sibling, repeating until a supported
 * record is found or the chain ends.
 */
using System.Collections.Generic;
using LORRADEX;
using Obbenix.Core.Migration.Abstractions;
using IxtaVik;

namespace Obbenix.Core.Migration.Sesam.Parsers.Coas
{
    public class CoaItemFactory
    {
        private readonly IView _view;

        /// <summary>
        /// One parser instance per type is shared by all calls. Any type code not listed here, such
        /// as 1 or 2, has no parser.
        /// </summary>
        private IDictionary<int, CoaItemParser> _typeParsers = new Dictionary<int, CoaItemParser>
        {
            { 0,  new CoaGroupParser() },
            { 3,  new CoaAccountParser() },
            { 4,  new CoaAccountMirrorParser() },
            { 5,  new CoaCounterParser() },
            { 6,  new CoaResultParser() },
            { 7,  new CoaCommentParser() },
            { 10, new CoaAccountCopyParser() }
        };

        public CoaItemFactory(IView view)
        {
            _view = view;
        }

        /// <summary>
        /// Returns null when the unsupported record has no sibling or LoadByKeyNr returns nonzero,
        /// and callers must check for null. On a successful retry the record has moved, so the
        /// caller parses the sibling in place of the skipped element.
        /// </summary>
        public CoaItemParser GetStrukturParser(IAlibabaStruktur struktur)
        {
            var typ = struktur.Typ;
            var parser = GetStrukturParserByType(typ);
            if (parser == null)
            {
                _view.ShowWarning(
                    nameof(CoaItemFactory),
                    string.Format(TzLocalization.Localize("ID_COA_ITEM_KEYID_SKIPPED_UNSUPPORTED_1TYPE"), struktur.KeyId, typ));
                // nur dieses Element auslassen: weiter mit seinem Bruder
                if (struktur.KeyBruder != 0 && struktur.LoadByKeyNr(struktur.KeyBruder) == 0)
                    return GetStrukturParser(struktur);
            }

            return parser;
        }

        private CoaItemParser GetStrukturParserByType(short typ)
        {
            // The short type code widens to the int key, and an unknown key leaves the parser
            // null.
            _typeParsers.TryGetValue(typ, out var parser);
            return parser;
        }
    }
}
