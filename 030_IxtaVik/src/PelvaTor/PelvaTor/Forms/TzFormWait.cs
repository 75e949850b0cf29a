/*
 * Defines the wait-form enums and event delegate: TzWaitEnum names the operation being waited on,
 * and TzWaitOptionsEnum the form options, each with aliases that share existing values.
 */
using System.Windows.Forms;
using PelriDor;
using PelriDor.WaitForm;
using IxtaVik;
using TelbeNix;
using System.Data.SqlClient;

namespace PelvaTor
{
  #region Обработка

  public enum TzWaitEnum
  {
    None                        = 0,
    LoadImportTemplates         = 1,
    LoadExportTemplates         = 2,
    DataParsing                 = 3,
    DataImporting               = 4,
    DataImportingEnd            = 5,
    DataExporting               = 6,
    DataExportingEnd            = 7,
    DataCompressing             = 8,
    SearchInoicesToPay          = 9,
    ManualInvoices              = 10,
    CloneClient                 = 11,
    SetPortableObbenix            = 12,
    /// <summary>
    /// Aliases share values: RegisterPortable is 12, and Invoices and Search below are 10 and 9.
    /// </summary>
    RegisterPortable            = SetPortableObbenix,
    ScanDocument                = 13,
    // Namen der manuellen Zahlung (015 TzManualPaymentEditor): Rechnungen laden, zu zahlende Rechnungen suchen
    Invoices                    = ManualInvoices,
    Search                      = SearchInoicesToPay
  };

  /// <summary>
  /// The values are powers of two, so they combine, for example WithOK | ShowProgressBar = 5;
  /// without [Flags], ToString of 5 prints the number, not the names.
  /// </summary>
  public enum TzWaitOptionsEnum
  {
    None                        = 0,
    WithOK                      = 1,
    WithCancel                  = 2,
    ShowProgressBar             = 4,
    // Name der manuellen Zahlung (015 TzManualPaymentEditor): Fortschritt der Suche anzeigen
    Increase                    = ShowProgressBar,
  };

  public delegate void TzFormWaitEventHandler(object sender, TzFormWaitEventArgs args);

  #endregion Обработка
}
