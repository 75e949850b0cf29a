using System;
using System.Diagnostics;

namespace IxtaVik
{
    /// <summary>
    /// Versionsnummer von Dateien, Datenbanken, Mandanten und Reports (Major.Minor.Build.Revision).
    /// </summary>
    public class TzVersion : IComparable
    {
        public static readonly TzVersion MinVersion = new TzVersion("0.0.0.0");

        public Version Value = new Version(0, 0, 0, 0);

        public TzVersion()
        {
        }

        public TzVersion(string strVersion)
        {
            Version version;
            if (!string.IsNullOrEmpty(strVersion) && Version.TryParse(strVersion.Trim(), out version))
                Value = version;
        }

        public TzVersion(Version version)
        {
            if (version != null)
                Value = version;
        }

        public TzVersion(FileVersionInfo info)
        {
            Value = new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart, info.FilePrivatePart);
        }

        public int CompareTo(object obj)
        {
            TzVersion other = obj as TzVersion;
            return other == null ? 1 : Value.CompareTo(other.Value);
        }

        public override bool Equals(object obj)
        {
            return CompareTo(obj) == 0;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        static int Compare(TzVersion a, TzVersion b)
        {
            if (ReferenceEquals(a, b))
                return 0;
            if (ReferenceEquals(a, null))
                return -1;
            return a.CompareTo(b);
        }

        public static bool operator ==(TzVersion a, TzVersion b) { return Compare(a, b) == 0; }
        public static bool operator !=(TzVersion a, TzVersion b) { return Compare(a, b) != 0; }
        public static bool operator <(TzVersion a, TzVersion b) { return Compare(a, b) < 0; }
        public static bool operator >(TzVersion a, TzVersion b) { return Compare(a, b) > 0; }
        public static bool operator <=(TzVersion a, TzVersion b) { return Compare(a, b) <= 0; }
        public static bool operator >=(TzVersion a, TzVersion b) { return Compare(a, b) >= 0; }
    }
}
