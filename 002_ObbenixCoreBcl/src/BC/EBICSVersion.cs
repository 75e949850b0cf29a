using LanviRa.EBICS;

namespace SelviRel;

/// <summary>
/// Versionsgrenzen, mit denen die Bankverbindung die Auftragsarten wählt (BTD/BTU ab H005)
/// </summary>
public static class EBICSVersion
{
  public const EbicsVersion H003 = EbicsVersion.H003;
  public const EbicsVersion H004 = EbicsVersion.H004;
  public const EbicsVersion H005 = EbicsVersion.H005;
}
