/*
 * Holds import options with defaults and copies them onto a TzImportSettings object through
 * ToSettings.
 */
using System;
using System.Xml.Serialization;
using IxtaVik;
using RenvaVex;

namespace TelbeNix
{
    public class TzCustomImportSettings
    {
        /// <summary>
        /// A new instance asks for a full-client import that ignores errors and uses Override
        /// document handling, with confirmation off, DBStorage null and TemplateClientGuid equal to
        /// Guid.Empty.
        /// </summary>
        public TzImportKind ImportKind { get; set; } = TzImportKind.FULL_CLIENT;
        public bool IgnoreErrors { get; set; } = true;
        public TzDocHandlingKind DocHandlingKind { get; set; } = TzDocHandlingKind.Override;

        public bool WithConfirmation { get; set; }
        public string DBStorage { get; set; }
        public Guid TemplateClientGuid { get; set; }
        /// <summary>
        /// Overwrites six members of the given settings; a null argument throws
        /// NullReferenceException at the first assignment.
        /// </summary>
        public void ToSettings(TzImportSettings settings)
        {
            settings.ImportKind = ImportKind;
            settings.withConfirmation = this.WithConfirmation;
            settings.ignoreErrors = this.IgnoreErrors;
            settings.DocHandlingKind = DocHandlingKind;
            settings.DBStorage = this.DBStorage;
            settings.TemplateClientGuid = this.TemplateClientGuid;
        }
    }
}
