using System;
using System.Collections.Generic;
using System.IO;
using TelbeNix;

namespace PelvaTor.Classes.DMSDocuments.DocumentManagement
{
    /// <summary>
    /// Ein Dokument der Dokumentablage (DMS), wie es der Client anzeigt: die Ablage-Einstellungen der Datei
    /// (Kennung, Name, Profil) und die Metadaten (Spalten der Dokumentliste des Servers, als Text).
    /// </summary>
    public class DocumentInfo<TI> where TI : IDMSFileSettings
    {
        #region Properties

        /// <summary>Ablage-Einstellungen der Datei, wie sie der Server liefert und wieder erwartet.</summary>
        public TI FileSettings { get; set; }

        /// <summary>Metadaten des Dokuments (Spaltenname -> Wert als Text).</summary>
        public IDictionary<string, string> Metadata { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Dateiname: aus den Ablage-Einstellungen, sonst aus den Metadaten (fileName).</summary>
        public string FileName
        {
            get
            {
                if (FileSettings != null && !string.IsNullOrEmpty(FileSettings.FileName))
                    return FileSettings.FileName;
                string fileName;
                return Metadata != null && Metadata.TryGetValue("fileName", out fileName) ? fileName : null;
            }
        }

        /// <summary>Endung des Dateinamens (mit Punkt), leer ohne Dateiname.</summary>
        public string Extention
        {
            get { return string.IsNullOrEmpty(FileName) ? string.Empty : Path.GetExtension(FileName); }
        }

        #endregion
    }

    /// <summary>
    /// Ein Dokument der Mandantenablage; IsMandate sagt, ob es das Mandats-Dokument des Mandanten ist.
    /// </summary>
    public class ClientDocumentInfo : DocumentInfo<IDMSClientFileSettings>
    {
        /// <summary>Das Dokument ist das Mandats-Dokument des Mandanten.</summary>
        public bool IsMandate { get; set; }
    }
}
