/*
 * Three restore actions, None 0, Add 1 and Overwrite 2, each with a localization key and label.
 */
namespace IxtaVik
{
    public enum TzRestoreDBAction
    {
        [TzLocalization( 537800, "None" )]
        None,
        [TzLocalization( 537801, "Add" )]
        Add,
        [TzLocalization( 537802, "Overwrite" )]
        Overwrite
    }
}
