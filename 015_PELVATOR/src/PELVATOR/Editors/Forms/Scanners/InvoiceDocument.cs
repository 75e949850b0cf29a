using System;
using IxtaVik;

namespace PelvaTor
{
  /// <summary>
  /// Ein eingelesenes Rechnungsdokument (Scan, QR-Rechnung): die Rechnungszeile (Tabelle Invoice) und die daraus
  /// gelesenen Angaben für die Rechnungsmaske (InvoiceData), die die Scanner (IScanInvoice) ergänzen.
  /// </summary>
  public class InvoiceDocument
  {
    public InvoiceDocument(TzDataRow dataRow, InvoiceData invoiceData)
    {
      if (dataRow == null)
        throw new ArgumentNullException("dataRow");
      DataRow = dataRow;
      InvoiceData = invoiceData ?? new InvoiceData();
    }

    public TzDataRow DataRow { get; private set; }
    public InvoiceData InvoiceData { get; private set; }
  }
}
