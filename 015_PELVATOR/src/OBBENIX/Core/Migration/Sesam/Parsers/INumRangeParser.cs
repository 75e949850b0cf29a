/*
 * Finds a number range by code and builds the range list from a client parser.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using System.Collections.Generic;

    using Model;

    public interface INumRangeParser : ISesamDataParser
    {
        NumRange GetByCode( string code );
        IEnumerable<NumRange> GetModel(IClientParser clientParser);
    }
}
