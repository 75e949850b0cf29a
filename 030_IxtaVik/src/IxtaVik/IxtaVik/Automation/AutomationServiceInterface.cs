/*
 * Declares the settings contracts for the automation layer: three file-settings interfaces that
 * each add a client name, and invoice, fiscal-year or document fields, to IDMSFileSettings; a
 * named, Guid-keyed settings base whose implementers must also read and write themselves as XML;
 * and the delegates and direction enum for template settings.
 */
using System;
using System.ServiceModel;

namespace TelbeNix
{
  #region Automation

  public interface IDMSInvoiceFileSettings : IDMSFileSettings
  {
    string ClientName { get; set; }
    IxtaVik.TzPersonRole PersonRole { get; set; }
    int InvoiceNum { get; set; }
  }

  public interface IDMSReportFileSettings : IDMSFileSettings
  {
    string ClientName { get; set; }
  }

  public interface IDMSTransactionFileSettings : IDMSFileSettings
  {
    string ClientName { get; set; }
    string FiscalYearName { get; set; }
    int DocNum { get; set; }
  }

  public interface IDMSSettingsBase : RenvaVex.ISettings, System.Xml.Serialization.IXmlSerializable
  {
    string Name { get; set; }
    Guid ID { get; set; }
  }

  #endregion

  #region Шаблоны

  public delegate void TzTemplateSettingsEventHandler(object sender, TzTemplateSettingsEventArgs args);

  public delegate string TzTemplateSettingsNameEventHandler(TzTemplateSettings settings);

  public enum TzTemplateSettingsType
  {
    None                        = -1,
    Import                      = 0,
    Export                      = 1,
    // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
    tsImport = Import,
    xmlRestore = Import,
    tsExport = Export,
    xmlBackup = Export,
  }

  #endregion Шаблоны
}
