using System;

namespace ZALVILIX
{
    /// <summary>
    /// Die Regeln der Schweizer Implementation Guidelines je Version, wie das Bankkonto sie einstellt
    /// (PublicSettings.Pain001Settings/Pain008Settings); Aufrufer: 009 OnPayment (Zahlungsauftrag)
    /// </summary>
    public static class SpecificationHelper
    {
        /// <summary>
        /// Regeln für pain.001 (Art der Gläubigerreferenz)
        /// </summary>
        public static ISpecification GetSpecification(SpecificationVersion version)
        {
            switch (version)
            {
                case SpecificationVersion.V03:
                    return new Specification2019();
                case SpecificationVersion.ISO_PAIN001_CH_2019_STAGING:
                    return new Specification2020();
                case SpecificationVersion.V08:
                    return new Specification2022();
                default:
                    throw new ArgumentOutOfRangeException(nameof(version), version, "Unknown pain.001 specification version");
            }
        }

        /// <summary>
        /// Regeln für pain.008 (die Lastschrift-Datei der Version)
        /// </summary>
        public static Pain008Specification GetSpecification(Pain008SpecificationVersion version)
        {
            switch (version)
            {
                case Pain008SpecificationVersion.V08:
                    return new Pain008Specification(client => new pain_008_001_08Manager(client));
                default:
                    throw new ArgumentOutOfRangeException(nameof(version), version, "Unknown pain.008 specification version");
            }
        }
    }

    /// <summary>
    /// pain.008 einer Version: erzeugt die Lastschrift-Datei
    /// </summary>
    public class Pain008Specification
    {
        readonly Func<IParty, pain_008_001Manager> create;

        public Pain008Specification(Func<IParty, pain_008_001Manager> create)
        {
            this.create = create;
        }

        public pain_008_001Manager CreateSepaManager(IParty client)
        {
            return create(client);
        }
    }
}
