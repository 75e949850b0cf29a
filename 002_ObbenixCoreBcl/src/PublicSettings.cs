/*
 * Plain settings objects holding the message-specification versions and sync flags for pain.001,
 * pain.008 and camt, plus instant-payment limits and text fields. The parameterless constructors
 * chain to the full ones, so a new PublicSettings comes with every nested settings object created
 * and filled with defaults rather than left null.
 */
using System;
using ZALVILIX;

namespace SelviRel;

public class PublicSettings
{
  public SpecificationSettings Pain001Settings { get; set; }
  /// <summary>
  /// pain.008 has its own settings type because its version enum differs from the one pain.001 and
  /// camt share.
  /// </summary>
  public Pain008SpecificationSettings Pain008Settings { get; set; }
  public SpecificationSettings CamtSettings { get; set; }
  public InstantPaymentSettings InstantPaymentSettings { get; set; }
  public bool Synchronize { get; set; }
  public TextField[] TextFields { get; set; }

  /// <summary>
  /// The defaults are sync on, version V08 for all three specifications, the instant-payment
  /// defaults, and an empty, non-null text-field array.
  /// </summary>
  public PublicSettings() : this(true, new SpecificationSettings(),
                                  new Pain008SpecificationSettings(),
                                  new SpecificationSettings(),
                                  new InstantPaymentSettings(),
                                  new TextField[] { })
  {
  }

  public PublicSettings(bool synchronize, SpecificationSettings pain001Settings, Pain008SpecificationSettings pain008Settings, SpecificationSettings camtSettings, InstantPaymentSettings instantPaymentSettings, TextField[] textFields)
  {
    Synchronize = synchronize;
    Pain001Settings = pain001Settings;
    Pain008Settings = pain008Settings;
    CamtSettings = camtSettings;
    InstantPaymentSettings = instantPaymentSettings;
    TextFields = textFields;
  }
}

public class InstantPaymentSettings
{
  /// <summary>
  /// The defaults are supported, a limit of 20000, batch booking on and UseItp off.
  /// </summary>
  public InstantPaymentSettings() : this(true,
                                         20000m,
                                         true,
                                         false)
  { }

  public InstantPaymentSettings(bool supported,
                                decimal amountLimit,
                                bool batchBookingSupported,
                                bool useItp)
  {
    Supported = supported;
    AmountLimit = amountLimit;
    BatchBookingSupported = batchBookingSupported;
    UseItp = useItp;
  }

  public bool Supported { get; set; }
  public decimal AmountLimit { get; set; }
  public bool BatchBookingSupported { get; set; }
  public bool UseItp { get; set; }
}

public class SpecificationSettings
{
  public SpecificationSettings() : this(SpecificationVersion.V08) { }
  public SpecificationSettings(SpecificationVersion specificationVersion)
  {
    this.SpecificationVersion = specificationVersion;
    // Starts as null, a third state next to true and false, so a per-specification flag stays
    // unset until it is assigned.
    this.Synchronize = null;
  }
  public SpecificationVersion SpecificationVersion { get; set; }
  public Boolean? Synchronize { get; set; }
}

public class Pain008SpecificationSettings
{
  public Pain008SpecificationSettings() : this(Pain008SpecificationVersion.V08) { }
  public Pain008SpecificationSettings(Pain008SpecificationVersion specificationVersion)
  {
    this.SpecificationVersion = specificationVersion;
    // Null here too, as in SpecificationSettings.
    this.Synchronize = null;
  }
  public Pain008SpecificationVersion SpecificationVersion { get; set; }
  public Boolean? Synchronize { get; set; }
}
