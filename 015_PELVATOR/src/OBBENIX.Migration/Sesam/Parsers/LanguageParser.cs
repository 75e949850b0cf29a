/*
 * Hands out Language objects by code. Parse is empty, so the collection holds only what GetByCode
 * passes to GetOrAdd. Each Language is built with the code as both constructor arguments.
 */
using System.Collections.Generic;
using System.Threading;
using LORRADEX;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Model;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    public class LanguageParser : ILanguageParser, ISesamDataParser
    {
        private const string DEF_LANGUAGE_CODE = "D";
        private readonly IAlibabaMandant _mandant;
        private IDictionary<string, Language> _languages = new Dictionary<string, Language>();

        public LanguageParser(IAlibabaMandant mandant)
        {
            _mandant = mandant;
        }

        public Language GetByCode(string code)
        {
            // Null, empty or whitespace codes fall back to DEF_LANGUAGE_CODE, so all of them map
            // to the same key.
            if (string.IsNullOrWhiteSpace(code))
            {
                code = DEF_LANGUAGE_CODE;
            }

            return _languages.GetOrAdd(code, () => new Language(code, code));
        }

        public IEnumerable<Language> GetModel()
        {
            return _languages.Values;
        }

        public void Parse(CancellationToken cancellationToken)
        {
        }
    }
}
