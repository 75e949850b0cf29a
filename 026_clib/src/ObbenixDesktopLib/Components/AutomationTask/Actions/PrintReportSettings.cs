/*
 * Holds the options for a report action: which report and language to print, the List & Label
 * export target, and the DMS storage that receives the output. It is client-dependent and needs no
 * SQL setup.
 */
using System;
using System.Xml.Serialization;
using combit.ListLabel24;
using combit.ListLabel24.DataProviders;
using combit.ListLabel24.Preview;
using TelbeNix;
using PelvaTor;
using IxtaVik;


namespace RenvaVex
{
  public class PrintReportSettings : Settings,IActionSettings,ISettings, IXmlSerializable
  {
    public int ReportCollectionID { get; set; }
    public int ReportLanguage { get; set; }
    public string ReportName { get; set; }

    public LlExportTarget FileType { get; set; }
    public Guid StorageID { get; set; }
    public String StorageName { get; set; }

    public bool ClientDependent { get { return true; } }
    public bool MultiClientDependent { get { return false; } }

    public ActionType ActionType { get { return RenvaVex.ActionType.ReportAction; } }

    public string Details
    {
      get
      {
        // Joins two localized labels with the storage and report names; a null name simply adds
        // nothing, since string concatenation treats null as empty.
        return
          TzLocalization.CreateText(307054,"Storage: ") + StorageName +
          TzLocalization.CreateText(307055," Report Name: ") + ReportName;
      }
    }

    public bool InitSQL { get { return false; } }
  }
}
