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
        /// Version der Swiss Payment Standards, wie der Bankenstamm (MelroVik) sie nennt (SPS2019, SPS2020, SPS2022):
        /// pain.001/camt ab 2019 Version 03, 2020 die Version der Übergangszeit, ab 2022 Version 08
        /// </summary>
        public static SpecificationVersion GetSpecificationVersion(string specification)
        {
            switch ((specification ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "SPS2019":
                    return SpecificationVersion.V03;
                case "SPS2020":
                    return SpecificationVersion.ISO_PAIN001_CH_2019_STAGING;
                case "SPS2022":
                    return SpecificationVersion.V08;
                default:
                    return SpecificationVersion.None;
            }
        }

        /// <summary>
        /// Version für Lastschriften (pain.008) zur SPS-Version des Bankenstamms; unterstützt ist pain.008 Version 08 (SPS2022)
        /// </summary>
        public static Pain008SpecificationVersion GetPain008SpecificationVersion(string specification)
        {
            switch ((specification ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "SPS2022":
                    return Pain008SpecificationVersion.V08;
                default:
                    return Pain008SpecificationVersion.None;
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
