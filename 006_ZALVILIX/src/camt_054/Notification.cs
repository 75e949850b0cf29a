using ZALVILIX.camt;

namespace ZALVILIX.camt_054_001
{
    /// <summary>
    /// Gutschrifts-/Belastungsanzeige (Ntfctn) eines camt.054-Dokuments
    /// </summary>
    public class Notification : BLevelItem
    {
    }
}
