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

        public static TzFilter DefaultTableFilter => new TzFilter(typeof(TzTable));
    }
}
