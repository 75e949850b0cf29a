/*
 * Wraps a Mandant object and exposes its header properties, Login and Logout, and a set of GetXxx
 * readers. Each reader asks the inherited GetEnumObjects for the first object of a kind and a
 * count. It then calls Weiter on this Mandant once per counted item and wraps each result in its
 * typed class. Results are cached in buffer fields, so later calls return the same list without
 * asking again. GetStrukturs also refetches when it is given a different chart id. GetBuchung,
 * GetStruktur and GetKonto build a fresh single object on every call.
 */
using ATM;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;


namespace LORRADEX
{




  [DataContract]
  public partial class AlibabaMandant : AlibabaEnumerableObject, IAlibabaMandant
  {
    /// <summary>
    /// Passes the object name and the fibuNT flag to the base class;
    /// AlibabaProxyServer.CreateMandant uses this form with false.
    /// </summary>
    public AlibabaMandant(bool fibuNT) : base("Mandant", fibuNT) { }
    public AlibabaMandant(object mandant) : base(mandant) { }
    public override string ObjectName => "Mandant";

    /// <summary>
    /// Each header property reads its value by name through the inherited GetProperty and unboxes
    /// it. A stored value of another type makes the cast throw, and so does null for the two
    /// DateTime properties.
    /// </summary>
    public string Passwort => (string)GetProperty(nameof(Passwort));

    public string Name => (string)GetProperty(nameof(Name));

    public string ZipAndCity => (string)GetProperty(nameof(ZipAndCity));

    public string Street => (string)GetProperty(nameof(Street));

    public string Number => (string)GetProperty(nameof(Number));

    public DateTime DatumAnfang => ((DateTime)GetProperty(nameof(DatumAnfang)));
    public DateTime DatumEnde => ((DateTime)GetProperty(nameof(DatumEnde)));

    public string Currency => (string)GetProperty(nameof(Currency));

    public string ResultAccountCode => (string)GetProperty(nameof(ResultAccountCode));

    /// <summary>
    /// Reports only whether the wrapper holds an underlying object; it reads no property and makes
    /// no call.
    /// </summary>
    public bool Opened => object.ReferenceEquals(Obj, null) == false;

    /// <summary>
    /// Forwards to the underlying Login2 with the path, access mode and password in that order.
    /// </summary>
    public void Login(string path, AccessType accessType, string password)
    {
      InvokeMethod("Login2", new object[] { path, accessType, password });
    }



    public void Logout()
    {
      InvokeMethod("Logout", null);
    }

    /// <summary>
    /// Convert.ToInt32 accepts any numeric result the call returns, and a null result gives 0.
    /// </summary>
    public int LetzteBlgNrLesen(string numRangeCode)
    {
      var val = InvokeMethod("LetzteBlgNrLesen", new object[] { numRangeCode });
      return Convert.ToInt32(val);
    }



    /// <summary>
    /// On the first call with a count of 3, the list gets the first object plus three Weiter
    /// results, four entries in all. Later calls return that same list.
    /// </summary>
    public IEnumerable<IAlibabaWaehrung> GetWaehrungs()
    {
      if (bufferAlibabaWaehrungs == null)
      {
        bufferAlibabaWaehrungs = new List<IAlibabaWaehrung>();

        var (first, all) = GetEnumObjects("Waehrung");

        bufferAlibabaWaehrungs.Add(new AlibabaWaehrung(first));
        // Weiter is called on this Mandant rather than on the previous item, once per counted
        // item, and each return value is wrapped as the next entry.
        for (var i = 0; i < all; i++)
          bufferAlibabaWaehrungs.Add(new AlibabaWaehrung(InvokeMethod("Weiter", null)));
      }
      return bufferAlibabaWaehrungs;
    }

    public IEnumerable<IAlibabaNummernkreis> GetNummernkreises()
    {
      if (bufferNummernkreises == null)
      {
        bufferNummernkreises = new List<IAlibabaNummernkreis>();

        var (first, all) = GetEnumObjects("Nummernkreis");

        bufferNummernkreises.Add(new AlibabaNummernkreis(first));
        for (var i = 0; i < all; i++)
          bufferNummernkreises.Add(new AlibabaNummernkreis(InvokeMethod("Weiter", null)));
      }
      return bufferNummernkreises;
    }

    public IEnumerable<IAlibabaBankstamm> GetBankstamms()
    {
      if (bufferBankstamms == null)
      {
        bufferBankstamms = new List<IAlibabaBankstamm>();

        var (first, all) = GetEnumObjects("Bankstamm");

        bufferBankstamms.Add(new AlibabaBankstamm(first));
        for (var i = 0; i < all; i++)
          bufferBankstamms.Add(new AlibabaBankstamm(InvokeMethod("Weiter", null)));
      }
      return bufferBankstamms;
    }

    public IEnumerable<IAlibabaBank> GetBanks()
    {
      if (bufferBanks == null)
      {
        bufferBanks = new List<IAlibabaBank>();

        var (first, all) = GetEnumObjects("Bank");

        bufferBanks.Add(new AlibabaBank(first));
        for (var i = 0; i < all; i++)
          bufferBanks.Add(new AlibabaBank(InvokeMethod("Weiter", null)));
      }
      return bufferBanks;
    }

    public IEnumerable<IAlibabaCoa> GetCoas()
    {
      if (bufferCoas == null)
      {
        bufferCoas = new List<IAlibabaCoa>();

        var (first, all) = GetEnumObjects("Coa");

        bufferCoas.Add(new AlibabaCoa(first));
        for (var i = 0; i < all; i++)
          bufferCoas.Add(new AlibabaCoa(InvokeMethod("Weiter", null)));
      }
      return bufferCoas;
    }

    /// <summary>
    /// Holds the chart id the cached Strukturs belong to; it is null until the first call.
    /// </summary>
    private int? bufferStruktursCoaId;

    public IEnumerable<IAlibabaStruktur> GetStrukturs(int _coaId)
    {
      // The list is rebuilt when nothing is cached or the id differs. Calling with 5, then 5, then
      // 7 fetches twice, and going back to 5 fetches again because only one id's list is kept.
      if (bufferStrukturs == null || bufferStruktursCoaId != _coaId)
      { 
        bufferStrukturs = new List<IAlibabaStruktur>();
        bufferStruktursCoaId = _coaId;

        // Unlike the other readers, this one passes the chart id to GetEnumObjects along with the
        // kind name.
        var (first, all) = GetEnumObjects("Structur", _coaId);
        bufferStrukturs.Add(new AlibabaStruktur(first));

        for(var i = 0; i < all; i++)
          bufferStrukturs.Add(new AlibabaStruktur(InvokeMethod("Weiter", null)));
      }

      return bufferStrukturs;
    }

    /// <summary>
    /// Not cached: each call wraps a new Structur object from GetObject.
    /// </summary>
    public IAlibabaStruktur GetStruktur()
    {
      return new AlibabaStruktur(GetObject("Structur"));
    }

    public IEnumerable<IAlibabaZahlbed> GetZahlbeds()
    {
      if (bufferZahlbeds == null)
      {
        bufferZahlbeds = new List<IAlibabaZahlbed>();

        var (first, all) = GetEnumObjects("Zahlbed");

        bufferZahlbeds.Add(new AlibabaZahlbed(first));
        for (var i = 0; i < all; i++)
          bufferZahlbeds.Add(new AlibabaZahlbed(InvokeMethod("Weiter", null)));
      }
      return bufferZahlbeds;
    }

    public IEnumerable<IAlibabaBuchung> GetBuchungs()
    {
      if (bufferBuchungs == null)
      {
        bufferBuchungs = new List<IAlibabaBuchung>();

        var (first, all) = GetEnumObjects("Buchung");

        bufferBuchungs.Add(new AlibabaBuchung(first));
        for (var i = 0; i < all; i++)
          bufferBuchungs.Add(new AlibabaBuchung(InvokeMethod("Weiter", null)));
      }
      return bufferBuchungs;
    }

    public IEnumerable<IAlibabaPK> GetPKs()
    {

      if (bufferPks == null)
      {
        bufferPks = new List<IAlibabaPK>();

        var (first, all) = GetEnumObjects("PK");

        bufferPks.Add(new AlibabaPk(first));
        for (var i = 0; i < all; i++)
          bufferPks.Add(new AlibabaPk(InvokeMethod("Weiter", null)));
      }
      return bufferPks;

    }

    // Adresses from Fibu application
    public IEnumerable<IAlibabaAdresse> GetAdresses()
    {
      if (bufferAdresses == null)
      {
        bufferAdresses = new List<IAlibabaAdresse>();

        var (first, all) = GetEnumObjects("Adresse");

        bufferAdresses.Add(new AlibabaAdresse(first));
        for (var i = 0; i < all; i++)
          bufferAdresses.Add(new AlibabaAdresse(InvokeMethod("Weiter", null)));
      }

      return bufferAdresses;

    }

    /// <summary>
    /// Any nonzero status from LoadByBelegNr is raised as AlibabaErrorException with that status in
    /// the text, so callers never get an unloaded record back.
    /// </summary>
    public IAlibabaBuchung GetBuchung(int belegNr, short belegIndex)
    {
      var buchung = new AlibabaBuchung(GetObject("Buchung"));
      var ret = buchung.LoadByBelegNr(belegNr, belegIndex);
      if (ret != 0)
        throw new AlibabaErrorException("Error loading Buchung, result = " + ret.ToString());

      return buchung;
    }

    public IEnumerable<IAlibabaSteuer> GetSteuers()
    {
      if (bufferSteuers == null)
      {
        bufferSteuers = new List<IAlibabaSteuer>();

        var (first, all) = GetEnumObjects("Steuer");

        bufferSteuers.Add(new AlibabaSteuer(first));
        for (var i = 0; i < all; i++)
          bufferSteuers.Add(new AlibabaSteuer(InvokeMethod("Weiter", null)));
      }

      return bufferSteuers;
    }

    /// <summary>
    /// A null number skips loading and returns the new Konto as is. Any other number must load with
    /// status 0, or AlibabaErrorException is thrown.
    /// </summary>
    public IAlibabaKonto GetKonto(string _kontoNr)
    {
      var konto = new AlibabaKonto(GetObject("Konto"));
      if(_kontoNr != null)
      {
        var ret = konto.LoadByKontoNr(_kontoNr);
        if (ret != 0)
          throw new AlibabaErrorException("Error loading Konto, result = " + ret.ToString());
      }

      return konto;
    }

    public IEnumerable<IAlibabaOP> GetOPs()
    {
      if(bufferOPs == null)
      {
        bufferOPs = new List<IAlibabaOP>();

        var(first, all) = GetEnumObjects("OP");

        bufferOPs.Add(new AlibabaOP(first));
        for (var i = 0; i < all; i++)
          bufferOPs.Add(new AlibabaOP(InvokeMethod("Weiter", null)));
      }

      return bufferOPs;
    }

    public IEnumerable<IAlibabaBudget> GetBudgets()
    {
      if (bufferBudgets == null)
      {
        bufferBudgets = new List<IAlibabaBudget>();

        var (first, all) = GetEnumObjects("Budget");

        bufferBudgets.Add(new AlibabaBudget(first));
        for (var i = 0; i < all; i++)
          bufferBudgets.Add(new AlibabaBudget(InvokeMethod("Weiter", null)));
      }

      return bufferBudgets;
    }

  }
}
