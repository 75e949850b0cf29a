/*
 * M-Files list proxy settings, bound to DMSType.MFiles by the attribute. They hold list and file
 * identity, sub items and field values.
 */
using System;
using System.Collections.Generic;
using RenvaVex;

namespace TelbeNix
{
    [FileProxySettingsType(DMSType.MFiles)]
    public class MFilesProxySettings : Settings, IBaseListFileProxySettings
    {
        public string ListID { get; set; }

        public string ListName { get; set; }

        public string FileID { get; set; }

        public string FileName { get; set; }

        public DateTime ModifyDate { get; set; }

        public SubListItem[] SubItems { get; set; }

        public bool AreSameID(IFileProxySettings fileSettings)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Starts as an empty list, unlike the Agorum proxy, whose FieldValues starts as null.
        /// </summary>
        public List<FieldValue> FieldValues { get; set; } = new List<FieldValue>();
    }
}
