/*
 * Wraps a Zahlbed object. Numbered values are reached by appending the number to the property
 * name.
 */
using ATM;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace LORRADEX
{
  // класс AlibabaZahlbed
  [DataContract]
  public class AlibabaZahlbed : AlibabaEnumerableObject, IAlibabaZahlbed
  {
    public AlibabaZahlbed(object _obj) : base(_obj) { }

    public string ID => (string)GetProperty(nameof(ID));

    public override string ObjectName => "Zahlbed";

    public decimal LimitMahn => (decimal)GetProperty(nameof(LimitMahn));

    /// <summary>
    /// The number is appended as text, so MahnGebuer(2) reads the property "MahnGebuer2". MahnTage,
    /// Skonto and Tage build their names the same way.
    /// </summary>
    public decimal MahnGebuer(int _n) { return (decimal)GetProperty("MahnGebuer" + _n.ToString()); }

    public short MahnTage(int _n) { return (short)GetProperty("MahnTage" + _n.ToString()); }
    
    public float Skonto(int _n) { return (float)GetProperty("Skonto" + _n.ToString()); }

    public short Tage(int _n) { return (short)GetProperty("Tage" + _n.ToString()); }

    public short TageNetto => (short)GetProperty(nameof(TageNetto));

    public string Text => (string)GetProperty(nameof(Text));

  }

}
