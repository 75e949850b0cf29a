using System;

namespace IxtaVik
{
    /// <summary>
    /// Ordnet einen Zugriffsbereich (TzAccessArea) seiner Gruppe, seinem Modul und seiner Rechteart zu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TzAccessAreaAttribute : Attribute
    {
        public readonly TzSarInfo sarInfo;

        public TzAccessAreaAttribute(TzGroupAccessArea groupAccessArea, TzAccessArea area, TzAccessModule module, TzSarKind kind, bool isSimple)
        {
            sarInfo = new TzSarInfo(groupAccessArea, area, module, kind, isSimple);
        }
    }
}
