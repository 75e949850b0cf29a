/*
 * Wraps a Structur object, the kind that AlibabaMandant.GetStrukturs and GetStruktur produce.
 * Properties read their values by name through GetProperty, and several also write through
 * SetProperty. SelectCoa switches through Wechseln and throws on a nonzero status. LoadByKeyNr,
 * LoadByKeyId and Einfugen return their status unchecked.
 */
using ATM;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace LORRADEX
{
  [DataContract]
  public class AlibabaStruktur : AlibabaEnumerableObject, IAlibabaStruktur
  {
    public AlibabaStruktur(object _obj)
      : base(_obj) { }

    // класс AlibabaStruktur
    public override string  ObjectName => "Structur";

    /// <summary>
    /// Wechseln must return a short. A status of 3, for example, becomes an AlibabaErrorException
    /// whose text ends "result = 3".
    /// </summary>
    public void SelectCoa (int _coaId)
    {
      var ret = (short)this.InvokeMethod("Wechseln", new object[] { _coaId });
      if (ret != 0)
        throw new AlibabaErrorException("Error selecting COA, result = " + ret);
    }

    public short LoadByKeyNr(int _keyNr)
    {
      return (short)InvokeMethod("Lesen", new object[] { _keyNr });
    }

    /// <summary>
    /// Lesen2 receives the key id and then the type number, in that order.
    /// </summary>
    public short LoadByKeyId(string _keyId, int _typ)
    {
      return (short)InvokeMethod("Lesen2", new object[] { _keyId, _typ });
    }


    public short AbstandVorher => (short)GetProperty(nameof(AbstandVorher));

    public string Bezeichnung
    {
      get => (string)GetProperty(nameof(Bezeichnung));
      set => SetProperty(nameof(Bezeichnung), value);
    }

    public string  Bezeichnung2
    {
      get => (string)GetProperty(nameof(Bezeichnung2));
      set => SetProperty(nameof(Bezeichnung2), value);
    }
    public string CompareID => (string)GetProperty(nameof(CompareID));
    public bool FlagNeueSeite => (bool)GetProperty(nameof(FlagNeueSeite));
    public bool IstHaben
    {
      get => (bool)GetProperty(nameof(IstHaben));
      set => SetProperty(nameof(IstHaben), value);
    }

    public string KeyId
    {
      get => (string)GetProperty(nameof(KeyId));
      set => SetProperty(nameof(KeyId), value);
    }

    public int KeyNr => (int)GetProperty(nameof(KeyNr));
    public int KeyBruder => (int)GetProperty(nameof(KeyBruder));
    public int KeySohn => (int)GetProperty(nameof(KeySohn));
    public int KeyVater => (int)GetProperty(nameof(KeyVater));

    public short Typ
    {
      get => (short)GetProperty(nameof(Typ));
      set => SetProperty(nameof(Typ), value);
    }

    public bool Unsichtbar => (bool)GetProperty(nameof(Unsichtbar));

    public short WurzelTyp
    {
      get => (short)GetProperty(nameof(WurzelTyp));
      set => SetProperty(nameof(WurzelTyp), value);
    }

    public bool Vergleichen => (bool)GetProperty(nameof(Vergleichen));
    public string Zaehler1 => (string)GetProperty(nameof(Zaehler1));
    public string Zaehler2 => (string)GetProperty(nameof(Zaehler2));
    public short ZaehlerTyp1 => (short)GetProperty(nameof(ZaehlerTyp1));
    public short ZaehlerTyp2 => (short)GetProperty(nameof(ZaehlerTyp2));

    /// <summary>
    /// Einfuegen receives keyNr and then wie, in that order.
    /// </summary>
    public short Einfugen(object mandant, long keyNr, int wie)
    {
      return (short)this.InvokeMethod("Einfuegen", new object[] { keyNr, wie });
    }
  }
}
