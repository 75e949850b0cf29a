using System;
using System.Collections.Generic;
using RenvaVex;
using IxtaVik;

namespace TelbeNix
{
    #region DMS Typen

    /// <summary>
    /// Art des Dokumentenablage-Systems (DMS) eines Profils
    /// </summary>
    public enum DMSType
    {
        None = 0,
        // Lokale Ablage von Obbenix (Dateisystem)
        Obbenix = 1,
        Local = Obbenix,
        FileSystem = Obbenix,
        FILE_SYSTEM = Obbenix,
        SharePoint = 2,
        DocuWare = 3,
        Docuware = DocuWare,
        ELO = 4,
        Therefore = 5,
        MFiles = 6,
        Priterel = 7,
        Agorum = 8
    }

    #endregion
    #region Schnittstellen

    /// <summary>
    /// Allgemeine Einstellungen (Anmeldung) eines DMS-Profils
    /// </summary>
    public interface IDMSGeneralSettings : ISettings
    {
        DMSType DMSSProviderType { get; }
        bool IsCorrect { get; }
        string InfoString { get; }
        string Name { get; set; }
        Guid ID { get; set; }
        bool AreSame(IDMSGeneralSettings comapreSettings);
    }

    /// <summary>
    /// Angaben zu einer Datei, wie sie zwischen Client und Server weitergegeben werden
    /// </summary>
    public interface IFileProxySettings : ISettings
    {
        string FileID { get; set; }
        string FileName { get; set; }
        DateTime ModifyDate { get; set; }
        List<FieldValue> FieldValues { get; set; }
    }

    /// <summary>
    /// Ablage-Einstellungen einer Dateiart (Buchung, Rechnung, Mandant, Bericht)
    /// </summary>
    public interface IDMSFileSettings : IDMSSettingsBase
    {
        Guid ProfileID { get; set; }
        // die Datei im DMS: Kennung, Name und Änderungsdatum (OnTransactionFileManager gibt sie dem Client zurück)
        string FileID { get; set; }
        string FileName { get; set; }
        DateTime ModifyDate { get; set; }
        bool IsCorrect { get; }
        void FromProxyFileSettings(IFileProxySettings proxyFileSettings);
        IFileProxySettings ToProxyFileSettings();
        string GetFileName(string fileName);
        void Minimize();
        // Indexfelder (Filter beim Suchen, Werte beim Ablegen); alle Ablagen haben sie
        List<FieldValue> FieldValues { get; set; }
    }

    public interface IDMSClientFileSettings : IDMSFileSettings
    {
        string ClientName { get; set; }
        bool IsMandate { get; set; }
    }

    /// <summary>
    /// DMS, dessen Dokumente der Client selbst öffnet
    /// </summary>
    public interface IDMSClientSideDMSSettings
    {
        void Handle(TzDataRow dr);
    }

    #endregion
    #region Basisklasse

    /// <summary>
    /// Basis der allgemeinen DMS-Einstellungen; die Ableitungen liefern Typ, Info und Prüfung
    /// </summary>
    public abstract class BaseDMSGeneralSettings : Settings, IDMSGeneralSettings
    {
        protected abstract DMSType OnGetDMSType();
        protected abstract string OnGetInfoString();
        protected abstract bool OnGetIsCorrect();
        protected abstract string[] OnIgnoreCompareProperties();

        protected BaseDMSGeneralSettings()
        {
            ID = Guid.NewGuid();
        }

        public DMSType DMSSProviderType { get { return OnGetDMSType(); } }
        public bool IsCorrect { get { return OnGetIsCorrect(); } }
        public string InfoString { get { return OnGetInfoString(); } }
        public string Name { get; set; }
        public Guid ID { get; set; }

        public bool AreSame(IDMSGeneralSettings comapreSettings)
        {
            return TzIxtaVikHelper.CompareProperties(this, comapreSettings, OnIgnoreCompareProperties());
        }
    }

    #endregion
}
