/*
 * Binds each member to a named, typed field of the generic error table.
 */
namespace IxtaVik
{
    [TzSetupTable(TzTable.GenericError)]
    public enum TzGenericErrorFilter
    {
        [TzField("errorMessage", TzFieldType.String)]
        errorMessage
    }
}
