using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Name der temporären Tabelle der Datenansichten eines Clients, aus TzDBDataViewManager.cs hierher geteilt:
    /// An- und Abmeldung räumen sie auf; der übrige Manager braucht noch die Tz*DVManager und ist nicht im Build.
    /// </summary>
    abstract partial class TzDBDataViewManager
    {
        internal static string GetTempTableName(TzNetClient TZ_CI)
        {
            if (TZ_CI.ClientID > 0)
                return "DV_" + TZ_CI.UserID.ToString() + "_" + TZ_CI.ClientID.ToString();
            else
                return "DV";
        }
    }
}
