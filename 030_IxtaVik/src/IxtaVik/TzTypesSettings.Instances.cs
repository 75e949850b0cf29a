using System.Collections.Generic;
using System.Linq;

namespace IxtaVik
{
    // Die Teile der Einstellungen, die Serverinstanzen und Tabellenfilter brauchen.
    public static partial class TzTypesSettings
    {
        public static string GetServerAddress(ObbenixInstance instance)
        {
            return GetServerAddress(instance.ServerIP, instance.ServerPort);
        }

        public static List<ObbenixInstance> GetServerInstances()
        {
            return RegInstances.Select(name => new ObbenixInstance(name, true)).ToList();
        }

        // Standard-Tabellenfilter von Import und Export: alle Tabellen eines Mandanten (verfügbare und benutzte),
        // TzFormImport nimmt davon einzelne Tabellen weg (DefaultTableFilter ^ TzTable.Client).
        public static TzFilter DefaultTableFilter => TzFilter.DefTableFilter;
    }
}
