using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace IxtaVik
{
    /// <summary>
    /// Rechte (Security Access Rights) eines Benutzers bzw. einer Benutzergruppe: je Zugriffsbereich (TzAccessArea mit
    /// [TzAccessArea]) ein TzSarInfo mit den erlaubten Zugriffen. Gespeichert als Text "Bereich:Zugriff;..."
    /// (Zahlen, hexadezimal) im Feld sar der Benutzergruppe.
    /// </summary>
    public class SaR
    {
        readonly Dictionary<TzAccessArea, TzSarInfo> items = new Dictionary<TzAccessArea, TzSarInfo>();

        /// <summary>
        /// Leere Rechte: kein Zugriff
        /// </summary>
        public SaR()
        {
            foreach (FieldInfo field in typeof(TzAccessArea).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attr = field.GetCustomAttribute<TzAccessAreaAttribute>();
                if (attr == null)
                    continue;
                var area = (TzAccessArea)field.GetValue(null);
                if (items.ContainsKey(area))
                    continue;
                var info = attr.sarInfo;
                items[area] = new TzSarInfo(info.groupArea, info.area, info.module, info.kind, info.IsSimple) { access = TzAccessMethod.NONE };
            }
        }

        /// <summary>
        /// Rechte aus ihrer Textform (SarToString)
        /// </summary>
        public SaR(string sar) : this()
        {
            StringToSar(sar);
        }

        public IEnumerable<TzSarInfo> Items { get { return items.Values; } }

        /// <summary>
        /// Alle Bereiche dieser Rechte (026 TzFormRights durchläuft die Rechte mit foreach)
        /// </summary>
        public IEnumerator<TzSarInfo> GetEnumerator()
        {
            return items.Values.GetEnumerator();
        }

        public IEnumerable<TzSarInfo> ReportItems { get { return items.Values.Where(i => i.area is TzReportType); } }

        public TzSarInfo this[TzAccessArea area]
        {
            get { return items.TryGetValue(area, out TzSarInfo info) ? info : null; }
        }

        /// <summary>
        /// Gruppe der Zugriffsbereiche (Name, übergeordnete Gruppe aus [TzGroupAccessArea]) mit den Bereichen dieser Rechte,
        /// die zu ihr gehören; null für einen Wert ohne Gruppe
        /// </summary>
        public TzSarGroup this[TzGroupAccessArea groupArea]
        {
            get
            {
                FieldInfo field = typeof(TzGroupAccessArea).GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => ((TzGroupAccessArea)f.GetValue(null)) == groupArea && f.GetCustomAttribute<TzGroupAccessAreaAttribute>() != null);
                if (field == null)
                    return null;
                var template = field.GetCustomAttribute<TzGroupAccessAreaAttribute>().sarGroup;
                var group = new TzSarGroup(groupArea, template.ParentGroupArea, template.IsSimple);
                foreach (var info in items.Values.Where(i => i.GroupAccessArea == groupArea))
                    group.Add(info);
                return group;
            }
        }

        /// <summary>
        /// true, wenn irgendein Bereich zugänglich ist
        /// </summary>
        public bool HasAccess
        {
            get { return items.Values.Any(i => i.access != TzAccessMethod.NONE); }
        }

        public bool Access(TzAccessArea area, TzAccessMethod method = TzAccessMethod.SELECT)
        {
            if (area == TzAccessArea.NONE || method == TzAccessMethod.NONE)
                return true;
            return items.TryGetValue(area, out TzSarInfo info) && info.Access(method);
        }

        public bool IsModuleLicensed(TzAccessModule module)
        {
            return TzLicenseManager.IsLicensed(module);
        }

        /// <summary>
        /// Alle Zugriffe in allen Bereichen
        /// </summary>
        public SaR SetAdminRights()
        {
            foreach (var info in items.Values)
                info.access = info.IsSimple ? TzAccessMethod.ALLOWED : TzAccessMethod.SELECT | TzAccessMethod.INSERT | TzAccessMethod.UPDATE | TzAccessMethod.DELETE;
            return this;
        }

        /// <summary>
        /// Alle Zugriffe in den Benutzerbereichen, nur Lesen in den übrigen (Mandantenverwaltung)
        /// </summary>
        public SaR SetPowerUserRights()
        {
            SetAdminRights();
            foreach (var info in items.Values.Where(i => i.kind != TzSarKind.UserRights && !i.IsSimple))
                info.access = TzAccessMethod.SELECT;
            return this;
        }

        /// <summary>
        /// Nur Lesen
        /// </summary>
        public SaR SetGuestRights()
        {
            foreach (var info in items.Values)
                info.access = info.IsSimple ? TzAccessMethod.NONE : TzAccessMethod.SELECT;
            return this;
        }

        public string SarToString()
        {
            var sb = new StringBuilder();
            foreach (var pair in items.Where(p => p.Value.access != TzAccessMethod.NONE).OrderBy(p => (int)p.Key))
                sb.AppendFormat("{0:X}:{1:X};", (int)pair.Key, pair.Value.accessValue);
            return sb.ToString();
        }

        /// <summary>
        /// Liest die Textform; false, wenn sie nicht zu lesen ist (die Rechte bleiben dann leer)
        /// </summary>
        public bool StringToSar(string sar)
        {
            foreach (var info in items.Values)
                info.access = TzAccessMethod.NONE;
            if (string.IsNullOrEmpty(sar))
                return true;
            foreach (string part in sar.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = part.Split(':');
                if (kv.Length != 2 || !int.TryParse(kv[0], NumberStyles.HexNumber, null, out int area) || !int.TryParse(kv[1], NumberStyles.HexNumber, null, out int value))
                {
                    foreach (var info in items.Values)
                        info.access = TzAccessMethod.NONE;
                    return false;
                }
                if (items.TryGetValue((TzAccessArea)area, out TzSarInfo item))
                    item.accessValue = value;
            }
            return true;
        }

        public override string ToString()
        {
            return SarToString();
        }
    }
}
