/*
 * Maps the Settings table's single column, release, typed TzFieldType.True, at value 0.
 */
namespace IxtaVik
{
    [TzSetupTable( TzTable.Settings )]
    public enum TzSettingsFilter
    {
        [TzField( "release", TzFieldType.True )]						                                    release = 0,
    }
}
