using System;

namespace IxtaVik
{
    /// <summary>
    /// Fehlereintrag eines Lizenzfehlers; als Attribut an TzCommandError kennzeichnet es den Code, zu dem die
    /// abgeleitete Klasse die Einzelheiten trägt.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TzErrorItemAttribute : Attribute
    {
        public TzCommandError Error { get; protected set; }

        public TzErrorItemAttribute(TzCommandError error)
        {
            Error = error;
        }

        public override string ToString()
        {
            return TzLocalization.GetEnumText(Error);
        }
    }

    /// <summary>
    /// Mehr Datensätze einer Tabelle, als die Lizenz erlaubt.
    /// </summary>
    public class TzLicenseRestrictionError : TzErrorItemAttribute
    {
        public TzTable Table;
        public int LicenseCount;
        public int RealCount;

        public TzLicenseRestrictionError() : base(TzCommandError.LICENSE_GLOBAL_RESTRICTION_COUNT_CHECK)
        {
        }

        public override string ToString()
        {
            return string.Format("{0}: {1} ({2}/{3})", base.ToString(), TzLocalization.GetEnumText(Table), RealCount, LicenseCount);
        }
    }

    /// <summary>
    /// Mehr Mandanten mit einer Funktion, als die Lizenz erlaubt.
    /// </summary>
    public class TzLicenseClientRestrictionError : TzErrorItemAttribute
    {
        public string Clients;
        public string LicenseName;
        public int LicenseCount;
        public int RealCount;

        public TzLicenseClientRestrictionError() : base(TzCommandError.LICENSE_GLOBAL_CLIENT_RESTRICTION_COUNT_CHECK)
        {
        }

        public override string ToString()
        {
            return string.Format("{0}: {1} ({2}/{3}) {4}", base.ToString(), LicenseName, RealCount, LicenseCount, Clients);
        }
    }
}
