/*
 * Wraps a Steuer object from AlibabaMandant.GetSteuers and reads each value by name; Prozent and
 * Quote are unboxed as float, so a value stored as another type throws.
 */
using ATM;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace LORRADEX
{
  [DataContract]
  public class AlibabaSteuer : AlibabaEnumerableObject, IAlibabaSteuer
  {
    public AlibabaSteuer(object _obj)
      : base(_obj) { }

    // класс AlibabaSteuer
    public override string ObjectName => "Steuer";

    public bool IstEingabeNetto => (bool)GetProperty(nameof(IstEingabeNetto));
    public string Konto => (string)GetProperty(nameof(Konto));
    public float Prozent => (float)GetProperty(nameof(Prozent));
    public float Quote => (float)GetProperty(nameof(Quote));
    public string SteuerID => (string)GetProperty(nameof(SteuerID));

    /// <summary>
    /// Loads by SteuerID through Lesen and returns the short status without checking it.
    /// </summary>
    public short LoadBySteuerID(string _id)
    {
      return (short)this.InvokeMethod("Lesen", new object[] { _id });
    }
  }
}
