/*
 * Four jokers, each tagged with a number, a token $1 to $4 matching its value, a caption and a
 * field name.
 */
namespace IxtaVik
{
    public enum TzConsolidationJokers
	{
		[TzFieldJoker(530606, "$1", "Client name", "name")]
        clientName = 1,

		[TzFieldJoker(530607, "$2", "Account name", "accountName")]
        accountName = 2,

		[TzFieldJoker(530608, "$3", "Month/Year of transaction", "trnsaction_my")]
        trnsaction_my = 3,

		[TzFieldJoker(530609, "$4", "Year of transaction", "trnsaction_y")]
        trnsaction_y = 4,
    }
}
