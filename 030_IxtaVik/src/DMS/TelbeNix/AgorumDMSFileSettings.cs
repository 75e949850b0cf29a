/*
 * Holds the Agorum per-file lookup settings: a link template and the data-row field that supplies
 * the document id. They convert to and from the plain proxy settings form, and Handle fills the
 * template from a row and passes the result to Process.Start.
 */
using System;
using System.Diagnostics;
using RenvaVex;
using IxtaVik;

namespace TelbeNix
{
    public class AgorumDMSFileSettings:AgorumFilesProxySettings, IDMSFileSettings, IDMSClientSideDMSSettings
    {
        #region Properties
        public Guid ProfileID { get; set; }
        public bool IsCorrect
        {
            get { return true; }
        }
        public string Name { get; set; }
        public Guid ID { get; set; }
        private const string ID_PLACEHOLDER = "{id}";
        #endregion

        public AgorumDMSFileSettings()
        {
            // Each new instance gets its own random ID.
            ID = Guid.NewGuid();
        }
        public void FromProxyFileSettings(IFileProxySettings proxyFileSettings)
        {
            // Only SearchPattern and IdFieldName are taken over from the given proxy settings.
            AgorumFilesProxySettings proxyFileSettings1 = (proxyFileSettings as AgorumFilesProxySettings);

            this.SearchPattern = proxyFileSettings1.SearchPattern;
            this.IdFieldName = proxyFileSettings1.IdFieldName;
        }
        public string GetFileName(string fileName)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// The id value has "{id}" substituted, escaped with Uri.EscapeDataString, and a null
        /// becomes empty. For example, id "A 1" with the default pattern gives
        /// "agorum:nov_search_details:id%3AA%201".
        /// </summary>
        public void Handle(TzDataRow dr)
        {
            Process.Start(SearchPattern.Replace(ID_PLACEHOLDER, Uri.EscapeDataString(dr[IdFieldName].StringTrimValue ?? string.Empty)));
        }
        public void Minimize()
        {
            throw new NotImplementedException();
        }

        public IFileProxySettings ToProxyFileSettings()
        {
            // Only the two lookup fields are copied; FileName, FieldValues and the other proxy
            // properties keep their defaults.
            return new AgorumFilesProxySettings()
            {
                SearchPattern = this.SearchPattern,
                IdFieldName = this.IdFieldName
            };
        }
    }
}
