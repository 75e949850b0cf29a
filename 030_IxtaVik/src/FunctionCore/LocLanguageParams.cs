/*
 * Holds one process-wide, freely settable flag named ALLOW_LOCALIZE.
 */
namespace IxtaVik {
  public static class LocLanguageParams {
    public static bool ALLOW_LOCALIZE { get; set; }
  }//cls
}//ns
