/*
 * Maps files of the built-in DMS onto typed settings. A file's location is an ordered list of path
 * parts, and each subclass reads its own fields out of that list. FromProxyFileSettings copies a
 * generic proxy into a typed object and calls the OnSetFileParts hook to parse the parts.
 * ToProxyFileSettings goes the other way and lets the OnGetFileParts hook rewrite the parts first.
 * Field values are cloned in both directions, but the parts list is handed over by reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using TelneZa;
using IxtaVik;
using PelvaTor;
using TelbeNix;

namespace RenvaVex
{
  public class LocalDMSGeneralSettings : BaseDMSGeneralSettings
  {
    protected override DMSType OnGetDMSType()
    {
      return DMSType.Obbenix;
    }

    protected override bool OnGetIsCorrect()
    {
      // The built-in DMS has no login data, so its general settings are always reported as
      // correct.
      return true;
    }

    protected override string[] OnIgnoreCompareProperties()
    {
      // Returns null instead of an empty array, so no property is named for skipping.
      return null;
    }

    protected override string OnGetInfoString()
    {
      return string.Empty;
    }
  }

  public class LocalFilesProxySettings : Settings, IFileProxySettings
  {
    public LocalFilesProxySettings()
      : base()
    {
      FileParts = new List<string>();
      // New proxies resolve paths under the client root unless this is switched off.
      UseClientRoot = true;
      FieldValues = new List<FieldValue>();
    }
    public bool UseClientRoot { get; set; }
    public bool UseDatesSubFolder { get; set; }
    public List<string> FileParts { get; set; }
    public String FileName { get; set; }
    public DateTime ModifyDate { get; set; }

    public List<FieldValue> FieldValues { get; set; }

    public bool AreSameID(IFileProxySettings fileSettings)
    {
      throw new NotSupportedException();
    }
  }

  public class LocalDMSFileSettings : LocalFilesProxySettings, IDMSFileSettings
  {
    public LocalDMSFileSettings()
      : base()
    {
      FieldValues = new List<FieldValue>();
      // Every new instance gets a fresh ID; ProfileID stays empty until it is set.
      ID = Guid.NewGuid();
    }

    public Guid ID { get; set; }
    public Guid ProfileID { get; set; }
    public String Name { get; set; }

    /// <summary>
    /// Expects a LocalFilesProxySettings: the as-cast yields null for any other type, and the first
    /// property read then throws. Field values are appended to the existing list, not put in place
    /// of it.
    /// </summary>
    public void FromProxyFileSettings(IFileProxySettings proxyFileSettings)
    {
      var proper = proxyFileSettings as LocalFilesProxySettings;

      UseClientRoot = proper.UseClientRoot;
      UseDatesSubFolder = proper.UseDatesSubFolder;
      // The parts list is shared with the proxy, so the hooks below that change it also change the
      // proxy's list.
      FileParts = proper.FileParts;
      OnSetFileParts(proper.FileParts);
      FileName = proper.FileName;
      ModifyDate = proper.ModifyDate;
      foreach (var item in proper.FieldValues)
      {
        FieldValues.Add(item.Clone() as FieldValue);
      }

    }

    /// <summary>
    /// OnGetFileParts may insert or remove entries in this object's own FileParts before the list
    /// is passed to the new proxy.
    /// </summary>
    public IFileProxySettings ToProxyFileSettings()
    {
      var ret = new LocalFilesProxySettings
      {
        UseClientRoot = UseClientRoot,
        UseDatesSubFolder = UseDatesSubFolder,
        FileParts = OnGetFileParts(FileParts),
        FileName = FileName,
        ModifyDate = ModifyDate
      };

      foreach (var item in FieldValues)
      {
        ret.FieldValues.Add(item.Clone() as FieldValue);
      }

      return ret;
    }

    public String ClientName { get; set; }

    protected virtual void OnSetFileParts(List<string> fileParts)
    {
      // The first part is taken as the client name, so an empty parts list throws here.
      ClientName = fileParts[0];
    }

    protected virtual List<string> OnGetFileParts(List<string> fileParts)
    {
      // no changes
      return fileParts;
    }

    public string GetFileName(string fileName)
    {
      throw new NotSupportedException();
    }

    public bool IsCorrect
    {
      get { return true; }
    }

    public void Minimize()
    { }
  }

  public class LocalDMSClientFileSettings : LocalDMSFileSettings, IDMSClientFileSettings
  {
    public bool IsMandate { get; set; }

    protected override void OnSetFileParts(List<string> fileParts)
    {
      // A second part other than "Client" marks a mandate: ["Acme","Client","a.pdf"] gives false,
      // and ["Acme","Docs","a.pdf"] gives true. At least two parts are required.
      IsMandate = fileParts[1] != "Client";
      base.OnSetFileParts(fileParts);
    }

    protected override List<string> OnGetFileParts(List<string> fileParts)
    {
      // Lists with one part are returned unchanged.
      if (fileParts.Count > 1)
      {
        if (IsMandate == false)
        {
          if (fileParts[1] != "Client")
          {
            // A non-mandate gets "Client" put back as the second part: ["Acme","a.pdf"] becomes
            // ["Acme","Client","a.pdf"]. A mandate has it removed, which undoes that insert.
            fileParts.Insert(1, "Client");
          }
        }
        if (IsMandate == true)
        {
          if (fileParts[1] == "Client")
          {
            fileParts.RemoveAt(1);
          }
        }
      }
      return base.OnGetFileParts(fileParts);
    }

  }

  public class LocalDMSTransactionFileSettings : LocalDMSFileSettings, IDMSTransactionFileSettings
  {
    public String FiscalYearName { get; set; }
    public Int32 DocNum { get; set; }

    protected override void OnSetFileParts(List<string> fileParts)
    {
      // The expected parts are client, fiscal year, and then either "Inbox" or a numbered file.
      // For "1234.pdf", DocNum becomes 1234; a non-numeric name makes Int32.Parse throw. For
      // "Inbox", DocNum keeps its previous value.
      FiscalYearName = fileParts[1];
      if (fileParts[2] != "Inbox")
      {
        DocNum = Int32.Parse(Path.GetFileNameWithoutExtension(fileParts[2]));
      }
      base.OnSetFileParts(fileParts);
    }
  }

  public class LocalDMSInvoiceFileSettings : LocalDMSFileSettings, IDMSInvoiceFileSettings
  {
    public LocalDMSInvoiceFileSettings()
    {
      // The role stays None until file parts are parsed.
      PersonRole = TzPersonRole.None;
    }

    public TzPersonRole PersonRole { get; set; }
    public Int32 InvoiceNum { get; set; }

    protected override void OnSetFileParts(List<string> fileParts)
    {
      // Only a second part exactly equal to the literal here yields Debitors; any other value
      // yields Creditors. The third part is parsed as in the transaction settings, with "Inbox"
      // leaving InvoiceNum as it was.
      this.PersonRole = fileParts[1] == "Receivalbes" ? TzPersonRole.Debitors : TzPersonRole.Creditors;
      if (fileParts[2] != "Inbox")
      {
        this.InvoiceNum = Int32.Parse(Path.GetFileNameWithoutExtension(fileParts[2]));
      }
      base.OnSetFileParts(fileParts);
    }
  }

  public class LocalDMSReportFileSettings : LocalDMSFileSettings, IDMSReportFileSettings
  {
    public LocalDMSReportFileSettings()
    {
    }
  }
}
