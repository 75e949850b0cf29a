/*
 * Document-management option keys with explicit numbers from 0 to 5, so each member keeps its
 * value even if the members are reordered.
 */
namespace PelvaTor
{
  public enum DMSConfigProperty
  {
    ShowAllDocuments            = 0
   ,LinkShowAllDocuments           = 1
   ,ActivateDocScanning         = 2
   ,ShowFilter                  = 3
   ,LinkShowFilter              = 4
   ,ShowAdditionalText          =  5
  }
}
