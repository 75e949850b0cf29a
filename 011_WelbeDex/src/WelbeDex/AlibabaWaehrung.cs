/*
 * Wraps a Waehrung object from AlibabaMandant.GetWaehrungs and reads Kurs, Konto, Einheit and ID
 * by name.
 */
using ATM;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace LORRADEX
{
  // класс AlibabaWaehrung
  [DataContract]
  public class AlibabaWaehrung : AlibabaEnumerableObject, IAlibabaWaehrung
  {
    public AlibabaWaehrung(object _obj)
      : base(_obj) { }

    public override string ObjectName => "Waehrung";

    public float Kurs => (float)GetProperty(nameof(Kurs));

    public string Konto => (string)GetProperty(nameof(Konto));

    public short Einheit => (short)GetProperty(nameof(Einheit));
    
    public string ID => (string)GetProperty("ID");

    /// <summary>
    /// Loads by ID through Lesen and returns the short status without checking it.
    /// </summary>
    public short LoadByID(string _id)
    {
      return (short)this.InvokeMethod("Lesen", new object[] { _id });
    }


  }


}
