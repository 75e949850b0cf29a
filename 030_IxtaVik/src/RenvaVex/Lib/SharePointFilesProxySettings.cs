/*
 * Identifies a file in a SharePoint list, together with its field values and sub-items, and is
 * tagged for DMSType.SharePoint through its attribute.
 */
using System;
using System.Collections.Generic;
using TelbeNix;

namespace RenvaVex
{
	[FileProxySettingsType(DMSType.SharePoint)]
	public class SharePointFilesProxySettings : Settings, IBaseListFileProxySettings
	{
		public SharePointFilesProxySettings()
		{
			FieldValues = new List<FieldValue>();
		}

		private string _listID;
		/// <summary>
		/// ListID falls back to ListName while no ID is set, so callers get a non-empty identifier
		/// whenever ListName is set.
		/// </summary>
		public string ListID { get { return string.IsNullOrEmpty(_listID) ? this.ListName : _listID; } set { _listID = value; } }
		public string ListName { get; set; }
		public string FileID { get; set; }
		public string FileName { get; set; }
		public DateTime ModifyDate { get; set; }
		public List<FieldValue> FieldValues { get; set; }
		public SubListItem[] SubItems { get; set; }
		public bool AreSameID(IFileProxySettings fileSettings) { throw new NotImplementedException(); }
	}
}
