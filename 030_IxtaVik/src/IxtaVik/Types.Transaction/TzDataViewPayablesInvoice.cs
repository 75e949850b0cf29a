/*
 * Binds the payables invoice view to its columns. TzDataViewInvoice and TzDataViewTransaction read
 * these overrides to pick the date bounded in static mode, the open flag and the two sort columns.
 * They also use them to pick the key that last-entries filtering matches with IN.
 */
namespace IxtaVik {
  using System;

  public class TzDataViewPayablesInvoice : TzDataViewInvoice {
    public TzDataViewPayablesInvoice()
      : base(TzTable.Invoice,
          TzDataViewEnum.PayablesInvoice,
          typeof(TzPayablesInvoiceDataView),
          TzHelpTopic.Kreditoren_receivable_transaction) {
    }

    protected override Enum StaticDateField {
      get { return TzPayablesInvoiceDataView.invoiceDate; }
    }
    protected override Enum StaticOrderField {
      get { return TzPayablesInvoiceDataView.modifyDate; }
    }

    protected override Enum NotStaticOrderField {
      get { return TzPayablesInvoiceDataView.partyShortName; }
    }

    protected override Enum IsOpenField {
      get { return TzPayablesInvoiceDataView.isOpen; }
    }

    protected override Enum EntyPKEY {
      get { return TzPayablesInvoiceDataView.invoiceID; }
    }
  }
}
