/*
 * Lists three license actions valued 0 to 2, with None as the default.
 */
namespace IxtaVik
{
    #region TzLicenseItemType
    #endregion
    
    public enum TzLicenseAction
    {
        None,
        AskUpdate,
        AutoUpdate
    }
}
