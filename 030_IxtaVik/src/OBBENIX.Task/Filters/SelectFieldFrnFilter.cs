/*
 * Second mapping of the SelectField table with one field, visibleOnInit, typed TzFieldType.False
 * with a further false argument.
 */
namespace IxtaVik
{
    [TzSetupTable( TzTable.SelectField, true )]
    public enum TzSelectFieldFrnFilter
    {
        [TzField( "visibleOnInit", TzFieldType.False, false )]                                              visibleOnInit = 0
    }
}
