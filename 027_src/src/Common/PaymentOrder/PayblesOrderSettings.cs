using System;
using System.Text;
using Newtonsoft.Json;
using IxtaVik;
using IxtaVik.PaymentOrder;

namespace IxtaVik.PaymentOrder
{
  public abstract class PayblesOrderSettings : IPaymentOrderSettings
  {
    public bool CombineRoterES { get; set; }
    public bool CombineFremdwahrung { get; set; }
    public bool CombineIBAN { get; set; }

    public PayblesOrderSettings()
    {
      CombineRoterES = false;
      CombineFremdwahrung = false;
      CombineIBAN = false;
      FilePath = OnGetDefaultFilePath();
    }

    // Zieldatei des Auftrags (IPaymentOrderSettings); anfangs der Vorgabename der Auftragsart
    public string FilePath { get; set; }

    // DTA und EZAG kennen keine Einstellungen der Bank (nur pain.001/pain.008 werden abgeglichen)
    public bool CanSynchronize => false;

    public void Synchronize(SelviRel.PublicSettings publicSettings)
    {
      throw new NotSupportedException();
    }

    public bool Sendable => OnGetSendable();

    public virtual TzReportType ReportType
    {
      get { return TzReportType.Unknown; }
    }

    public virtual TzPaymentOrderType OrderType
    {
      get { throw new Exception(@"PayblesOrderSettings.OrderType get"); }
    }

    protected abstract string OnGetDefaultFilePath();
    protected abstract Encoding OnGetEncoding();
    protected virtual bool OnGetSendable()
    {
      return false;
    }
    protected virtual bool OnGetSingleDate()
    {
      return false;
    }

    public bool SingleDate => OnGetSingleDate();

    public string DefaultFilePath => OnGetDefaultFilePath();
    // folgt aus der Auftragsart, keine Einstellung: nicht im gespeicherten Text des Auftrags (orderSettings)
    [JsonIgnore]
    public Encoding Encoding => OnGetEncoding();

    public virtual void OnResetDefault()
    {
    }
    public void ResetDefault()
    {
      OnResetDefault();
    }
  }
}
