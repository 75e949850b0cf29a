/*
 * Defines DocuWare settings at two levels. The login settings plug into the base DMS class through
 * its override hooks. The file proxy settings point at one file in a DocuWare list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using TelneZa;
using IxtaVik;
using PelvaTor;
using TelbeNix;

namespace RenvaVex
{
  public class DocuwareLoginSettings : BaseDMSGeneralSettings
  {
    public String Url { get; set; }
    public String User { get; set; }
    public String Password { get; set; }
    public String Organization { get; set; }
    public List<String> Organizations { get; set; }
    public bool WithWindowsAuthentication { get; set; }

    protected override DMSType OnGetDMSType()
    {
      return DMSType.DocuWare;
    }

    protected override bool OnGetIsCorrect()
    {
      // A login counts as usable once both URL and user are non-blank; password, organization and
      // Windows authentication are not checked.
      return !String.IsNullOrWhiteSpace(Url) && !String.IsNullOrWhiteSpace(User);
    }

    protected override string[] OnIgnoreCompareProperties()
    {
      // Names the organization list as a property for the base comparison to skip.
      return new[] { "Organizations" };
    }

    protected override string OnGetInfoString()
    {
      return Url;
    }
  }

  [FileProxySettingsType(DMSType.DocuWare )]
  public class DocuwareFilesProxySettings : Settings, IBaseListFileProxySettings
  {
    public DocuwareFilesProxySettings()
      : base()
    {
      // FileID starts as the string "-1" rather than null.
      FileID = "-1";
      FieldValues = new List<FieldValue>();
    }

    public String ListName { get; set; }

    private String _listID;
    public String ListID
    {
      // ListID falls back to ListName while no ID is stored: with ListName "Invoices" and no ID
      // set, it returns "Invoices".
      get { return String.IsNullOrEmpty(_listID) ? ListName : _listID; }
      set { _listID = value; }
    }

    public List<FieldValue> FieldValues { get; set; }

    public String FileID { get; set; }
    public String FileName { get; set; }

    public DateTime ModifyDate { get; set; }

    public bool AreSameID(IFileProxySettings fileSettings)
    {
      throw new NotSupportedException();
    }

    public SubListItem[] SubItems { get; set; }
  }
}
