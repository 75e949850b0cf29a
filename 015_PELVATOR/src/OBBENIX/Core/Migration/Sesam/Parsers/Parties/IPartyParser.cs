/*
 * Lists parsed parties and finds one either by its integer pkNr or by a free party number string.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers.Parties
{
    using System.Collections.Generic;

    using Model.Parties;

    public interface IPartyParser : ISesamDataParser
    {
        IEnumerable<Party> GetParties();
        Party GetByPkNr( int pkNr );
        Party GetByFreeNumber( string freePartyNum );
    }
}
