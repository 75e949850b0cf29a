/*
 * Holds the shared invoice logic and the receivables invoice view. TzDataViewInvoice extends the
 * transaction view's static-mode handling. After the base sets the ordering, it restricts the view
 * to open invoices and sets the last value of the date column chosen by the subclass.
 * TzDataViewReceivablesInvoice supplies that date column, the open flag, both sort columns and the
 * key used for last-entries filtering.
 */
namespace IxtaVik {
  using System;

  public abstract class TzDataViewInvoice : TzDataViewTransaction {
    public TzDataViewInvoice(TzTable table, TzDataViewEnum dvEnum, System.Type enumType, TzHelpTopic helpID) :
        base(table, dvEnum, enumType, helpID) {
    }

    /// <summary>
    /// False stops the transaction base class from setting or clearing TopValue when the static
    /// mode changes.
    /// </summary>
    protected override bool SetTopValue {
        get { return false; }
    }

    protected override void OnBeforeStaticValueChanged(bool isStatic) {
        base.OnBeforeStaticValueChanged(isStatic);
        if(isStatic) {//static values
            // These two criteria are applied only on entering static mode; leaving it does not
            // undo them here.
            this[IsOpenField].CriteriaField.SingleValue = true;
            this[StaticDateField].CriteriaField.LastValue = ">/>/>";
        }
    }
    protected abstract Enum IsOpenField { get;}
    protected abstract Enum StaticDateField { get;}
  }

  public class TzDataViewReceivablesInvoice : TzDataViewInvoice {
    public TzDataViewReceivablesInvoice()
      : base(TzTable.Invoice,
             TzDataViewEnum.ReceivablesInvoice,
             typeof(TzReceivablesInvoiceDataView),
             TzHelpTopic.Kreditoren) {
    }
    
    protected override Enum StaticOrderField {
      get { return TzReceivablesInvoiceDataView.modifyDate; }
    }

    protected override Enum StaticDateField {
      get { return TzReceivablesInvoiceDataView.invoiceDate; }
    }

    protected override Enum NotStaticOrderField {
      get { return TzReceivablesInvoiceDataView.partyShortName; }
    }

    protected override Enum IsOpenField {
      get { return TzReceivablesInvoiceDataView.isOpen; }
    }

    protected override Enum EntyPKEY {
      get { return TzReceivablesInvoiceDataView.invoiceID; }
    }
  }
}
