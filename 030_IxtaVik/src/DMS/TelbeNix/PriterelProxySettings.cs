/*
 * Priterel list proxy settings, bound to DMSType.Priterel, holding list, file and sub-item data.
 */
using System.Collections.Generic;
using RenvaVex;

namespace TelbeNix
{
    [FileProxySettingsType(DMSType.Priterel)]
    public class PriterelFilesProxySettings : Settings, IBaseListFileProxySettings
    {
        private string _listID;
        /// <summary>
        /// When the backing field is null or empty, ListName is returned instead. For example, with
        /// ListName "Invoices" and ListID never set, or set to "", the getter yields "Invoices".
        /// </summary>
        public string ListID
        {
            get
            {
                if (!string.IsNullOrEmpty(this._listID))
                {
                    return this._listID;
                }
                return this.ListName;
            }
            set
            {
                this._listID = value;
            }
        }

        public string ListName { get; set; }

        public string FileID { get; set; }

        public string FileName { get; set; }

        public System.DateTime ModifyDate { get; set; }

        public SubListItem[] SubItems { get; set; }

        public bool AreSameID(IFileProxySettings fileSettings)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Starts as an empty list, so callers can add to it without creating one first.
        /// </summary>
        public List<FieldValue> FieldValues { get; set; } = new List<FieldValue>();
    }
}
