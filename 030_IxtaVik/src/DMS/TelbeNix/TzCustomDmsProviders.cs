/*
 * Provider items that give each DMS a display name, a DMSType and a factory for its profile
 * settings. Agorum derives from DMSProviderItem and supplies its own settings classes. ELO,
 * Therefore and M-Files derive from BaseListDMSProviderItem, parameterized with their proxy
 * settings type.
 */
using RenvaVex;

namespace TelbeNix
{
    /// <summary>
    /// OnCreateProfileSettings returns AgorumDMSSettings, which builds the Agorum transaction, file
    /// and invoice settings.
    /// </summary>
    public class AgorumDMSProviderItem : DMSProviderItem
    {
        protected override string OnGetName()
        {
            return "Agorum";
        }

        protected override DMSType OnGetType()
        {
            return DMSType.Agorum;
        }

        protected override DMSProfileSettings OnCreateProfileSettings()
        {
            return new AgorumDMSSettings();
        }
    }
    
    /// <summary>
    /// The generic argument ties this provider to EloProxySettings, and OnCreateProfileSettings
    /// returns EloDMSSettings, parameterized with the same type.
    /// </summary>
    public class EloDMSProviderItem : BaseListDMSProviderItem<EloProxySettings>
    {
        protected override string OnGetName()
        {
            return "ELO";
        }

        protected override DMSType OnGetType()
        {
            return DMSType.ELO;
        }

        protected override DMSProfileSettings OnCreateProfileSettings()
        {
            return new EloDMSSettings();
        }

    }

    public class ThereforeDMSProviderItem : BaseListDMSProviderItem<ThereforeProxySettings>
    {
        protected override string OnGetName()
        {
            return "Therefore";
        }

        protected override DMSType OnGetType()
        {
            return DMSType.Therefore;
        }

        protected override DMSProfileSettings OnCreateProfileSettings()
        {
            return new ThereforeDMSSettings();
        }

    }

    /// <summary>
    /// M-Files (ohne Oberfläche); die Anmeldung mit Oberfläche ist 026 MFilesDMSEditorProviderItem
    /// </summary>
    public class MFilesDMSProviderItem : BaseListDMSProviderItem<MFilesProxySettings>
    {
        protected override string OnGetName()
        {
            return "M-Files";
        }

        protected override DMSType OnGetType()
        {
            return DMSType.MFiles;
        }

        protected override DMSProfileSettings OnCreateProfileSettings()
        {
            return new MFilesDMSSettings();
        }
    }
}
