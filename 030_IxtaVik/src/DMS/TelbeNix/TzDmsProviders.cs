using RenvaVex;

namespace TelbeNix
{
    /// <summary>
    /// Lokales Archiv von Obbenix (ohne Oberfläche, wie die Anbieter in TzCustomDmsProviders.cs);
    /// die Form mit Oberfläche ist 026 ObbenixDMSProviderItem.
    /// </summary>
    public class ObbenixDMSProviderItem : DMSProviderItem
    {
        protected override string OnGetName()
        {
            return IxtaVik.TzLocalization.CreateText(311500, @"Obbenix Archive");
        }

        protected override DMSType OnGetType()
        {
            return DMSType.Obbenix;
        }

        protected override DMSProfileSettings OnCreateProfileSettings()
        {
            return new ObbenixDMSSettings();
        }
    }

    /// <summary>
    /// DocuWare (ohne Oberfläche); die Form mit Oberfläche ist 026 DocuwareDMSProviderItem.
    /// </summary>
    public class DocuwareDMSProviderItem : BaseListDMSProviderItem<DocuwareFilesProxySettings>
    {
        protected override string OnGetName()
        {
            return IxtaVik.TzLocalization.CreateText(312060, @"Docuware");
        }

        protected override DMSType OnGetType()
        {
            return DMSType.DocuWare;
        }

        protected override DMSProfileSettings OnCreateProfileSettings()
        {
            return new DocuwareDMSSettings();
        }
    }

    /// <summary>
    /// DocuWare-Profil: Anmeldung und Listen-Ablagen
    /// </summary>
    public class DocuwareDMSSettings : BaseListDMSSettings<DocuwareFilesProxySettings>
    {
        protected override IDMSGeneralSettings OnCreateGeneralSettings()
        {
            return new DocuwareLoginSettings();
        }
    }

    /// <summary>
    /// InfoShare/Kendox (Priterel, ohne Oberfläche); die Form mit Oberfläche ist 026 PriterelDMSProviderItem.
    /// </summary>
    public class PriterelDMSProviderItem : BaseListDMSProviderItem<PriterelFilesProxySettings>
    {
        protected override string OnGetName()
        {
            return IxtaVik.TzLocalization.CreateText(312061, @"Priterel");
        }

        protected override DMSType OnGetType()
        {
            return DMSType.Priterel;
        }

        protected override DMSProfileSettings OnCreateProfileSettings()
        {
            return new PriterelDMSSettings();
        }
    }

    /// <summary>
    /// InfoShare-Profil: Anmeldung (PriterelLoginSettings) und Listen-Ablagen
    /// </summary>
    public class PriterelDMSSettings : BaseListDMSSettings<PriterelFilesProxySettings>
    {
        protected override IDMSGeneralSettings OnCreateGeneralSettings()
        {
            return new PriterelLoginSettings();
        }
    }
}
