/*
 * Finds a language by code and lists all languages as the model.
 */
using Obbenix.Core.Migration.Model;

namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using System.Collections.Generic;

    using Model;

    public interface ILanguageParser : ISesamDataParser
    {
        Language GetByCode( string code );
        IEnumerable<Language> GetModel();
    }
}
