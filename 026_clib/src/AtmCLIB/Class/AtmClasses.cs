/*
 * Typed wrappers over a late-bound object handed to each constructor and kept by the base class.
 * Each getter reads the property of the same name through the inherited GetProperty and casts it
 * to the declared type, and AlibabaStruktur's setters write back through SetProperty. Load methods
 * call the wrapped object's Lesen or Lesen2 and return its short result code without checking it.
 * Only SelectCoa turns a nonzero code into an exception. IBAN is the one value read by direct
 * reflection, and it falls back to an empty string.
 */
using System;
using System.Web;

namespace ATM.AlibabaData
{
	/// <summary>
	/// Wraps the object whose ObjectName is "PK". Most members are read-only getters; LoadByPKNr is
	/// the only call that reaches the wrapped object's methods.
	/// </summary>
	internal class AlibabaPK : AlibabaEnumerableObject
	{

		/// <summary>
		/// The wrapped object is handed to the base class, which keeps it as the obj that IBAN
		/// reflects on.
		/// </summary>
		internal AlibabaPK(object _obj) :
			base(_obj)
		{ }

		internal string AdressID
		{
			
			get
			{
				return (string)GetProperty("AdressID");
			}
		}

		
		public override string ObjectName
		{
			get
			{
				return "PK";
			}
		}

		internal string BankId
		{
			get
			{
				return (string)GetProperty("BankId");
			}
		}
		
		internal string BankKto
		{
			get
			{
				return (string)GetProperty("BankKto");
			}
		}

		
		internal string BankNr
		{
			get
			{
				return (string)GetProperty("BankNr");
			}
		}

		internal string Code
		{
			get
			{
				return (string)GetProperty("Code");
			}
		}

		internal string GKontoNr
		{
			get
			{
				return (string)GetProperty("GKontoNr");
			}
		}

		internal bool IstKredi
		{
			get
			{
				return (bool)GetProperty("IstKredi");
			}
		}

		internal string KontaktPerson
		{
			get
			{
				return (string)GetProperty("KontaktPerson");
			}
		}

		internal string KontaktTelefon
		{
			get
			{
				return (string)GetProperty("KontaktTelefon");
			}
		}

		internal string KontoNr
		{
			get
			{
				return (string)GetProperty("KontoNr");
			}
		}

		internal decimal Kreditlimite
		{
			get
			{
				return (decimal)GetProperty("Kreditlimite");
			}
		}

		internal string KundenNr
		{
			get
			{
				return (string)GetProperty("KundenNr");
			}
		}

		internal short Mahnlock
		{
			get
			{
				return (short)GetProperty("Mahnlock");
			}
		}

		internal string PkIndex
		{
			get
			{
				return (string)GetProperty("PkIndex");
			}
		}

		internal int PKNr
		{
			get
			{
				return (int)GetProperty("PKNr");
			}
		}

		internal decimal Umsatz
		{
			get
			{
				return (decimal)GetProperty("Umsatz");
			}
		}

		internal decimal Umsatz1
		{
			get
			{
				return (decimal)GetProperty("Umsatz1");
			}
		}

		internal decimal Umsatz2
		{
			get
			{
				return (decimal)GetProperty("Umsatz2");
			}
		}

		internal string Zahlungsbedingung
		{
			get
			{
				return (string)GetProperty("Zahlungsbedingung");
			}
		}

		internal short Zahlungsart
		{
			get
			{
				return (short)GetProperty("Zahlungsart");
			}
		}

		/// <summary>
		/// Reads IBAN with Type.InvokeMember rather than GetProperty. DeclaredOnly limits the
		/// lookup to the wrapped object's own type, and NonPublic also admits non-public
		/// properties.
		/// </summary>
		internal string IBAN
		{
			get {
                try {
                    return (string)Type.InvokeMember("IBAN",
                    System.Reflection.BindingFlags.DeclaredOnly |
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.GetProperty, null, obj, emptyArgs);
                } catch (System.Threading.ThreadAbortException) {
                    // ThreadAbortException is rethrown before the general catch, so an aborted
                    // thread is not turned into an empty IBAN.
                    throw;
                } catch (Exception) {
                    // Any other failure yields string.Empty, for example when the wrapped object
                    // has no IBAN property. Callers therefore cannot tell a missing property from
                    // an empty one.
                    return string.Empty;
                }
			}
			
		}

		/// <summary>
		/// Passes the number to Lesen and returns its short result unchanged. The caller decides
		/// what a nonzero value means.
		/// </summary>
		internal short LoadByPKNr(int _pkNr)
		{
			return (short)InvokeMethod("Lesen", new object[] { _pkNr });
		}

	}

	#region AlibabaSteuer

    /// <summary>
    /// Wraps the "Steuer" object. It is read-only apart from LoadBySteuerID, which looks up a
    /// record by its textual ID.
    /// </summary>
    internal class AlibabaSteuer : AlibabaEnumerableObject
	{

		internal AlibabaSteuer(object _obj) :
			base(_obj)
		{ }

		public override string ObjectName
		{
			get
			{
				return "Steuer";
			}
		}

		internal bool IstEingabeNetto
		{
			get
			{
				return (bool)GetProperty("IstEingabeNetto");
			}
		}

		internal string Konto
		{
			get
			{
				return (string)GetProperty("Konto");
			}
		}

		internal float Prozent
		{
			get
			{
				return (float)GetProperty("Prozent");
			}
		}

		internal float Quote
		{
			get
			{
				return (float)GetProperty("Quote");
			}
		}

		internal string SteuerID
		{
			get
			{
				return (string)GetProperty("SteuerID");
			}
		}

		/// <summary>
		/// Same pattern as LoadByPKNr, but the key is a string: the raw Lesen result is returned.
		/// </summary>
		internal short LoadBySteuerID(string _id)
		{
			return (short)InvokeMethod("Lesen", new object[] { _id });
		}

	}

	#endregion

	#region AlibabaStruktur

	/// <summary>
	/// Wraps the "Structur" object. Unlike the other wrappers, some of its properties are writable
	/// and it can insert entries through Einfugen.
	/// </summary>
	internal class AlibabaStruktur : AlibabaEnumerableObject
	{

		internal AlibabaStruktur(object _obj) :
			base(_obj)
		{ }

		public override string ObjectName
		{
			get
			{
				return "Structur";
			}
		}

		/// <summary>
		/// Switches through Wechseln. Only a result of 0 is accepted; any other code is thrown with
		/// its value in the message, so a result of 3 ends in "... result = 3".
		/// </summary>
		internal void SelectCoa(int _coaId)
		{
			short result = (short)InvokeMethod("Wechseln", new object[] { _coaId });
			if (result != 0) {
				throw new AlibabaErrorException("Error selecting COA, result = " + result.ToString());
			}
		}

		/// <summary>
		/// Looks up by numeric key through Lesen and returns the raw short result.
		/// </summary>
		internal short LoadByKeyNr(int _keyNr)
		{
			return (short)InvokeMethod("Lesen", new object[] { _keyNr });
		}

		/// <summary>
		/// Looks up by textual key and type through Lesen2, passing both values in that order. It
		/// returns the raw result like LoadByKeyNr.
		/// </summary>
		internal short LoadByKeyId(string _keyId, int _typ)
		{
			return (short)InvokeMethod("Lesen2", new object[] { _keyId, _typ });
		}

		internal short AbstandVorher
		{
			get
			{
				return (short)GetProperty("AbstandVorher");
			}
		}

		internal string Bezeichnung
		{
			get
			{
				return (string)GetProperty("Bezeichnung");
			}
			// The setters pass the value to SetProperty unchanged; no validation happens on this
			// side.
			set
			{
				SetProperty("Bezeichnung", value);
			}
		}

		internal string Bezeichnung2
		{
			get
			{
				return (string)GetProperty("Bezeichnung2");
			}
			set
			{
				SetProperty("Bezeichnung2", value);
			}
		}
	
		internal string CompareID
		{
			get
			{
				return (string)GetProperty("CompareID");
			}
		}

		internal bool FlagNeueSeite
		{
			get
			{
				return (bool)GetProperty("FlagNeueSeite");
			}
		}

		internal bool IstHaben
		{
			get
			{
				return (bool)GetProperty("IstHaben");
			}
			set
			{
				SetProperty("IstHaben", value);
			}
		}

		internal string KeyId
		{
			get
			{
				return (string)GetProperty("KeyId");
			}
			set
			{
				SetProperty("KeyId", value);
			}
		}

		internal int KeyNr
		{
			get
			{
				return (int)GetProperty("KeyNr");
			}
		}

		internal int KeyBruder
		{
			get
			{
				return (int)GetProperty("KeyBruder");
			}
		}

		internal int KeySohn
		{
			get
			{
				return (int)GetProperty("KeySohn");
			}
		}

		internal int KeyVater
		{
			get
			{
				return (int)GetProperty("KeyVater");
			}
		}

		internal short Typ
		{
			get
			{
				return (short)GetProperty("Typ");
			}
			set
			{
				SetProperty("Typ", value);
			}
		}

		internal bool Unsichtbar
		{
			get
			{
				return (bool)GetProperty("Unsichtbar");
			}
		}

		internal short WurzelTyp
		{
			get
			{
				return (short)GetProperty("WurzelTyp");
			}
			set
			{
				SetProperty("WurzelTyp", value);
			}
		}

		internal bool Vergleichen
		{
			get
			{
				return (bool)GetProperty("Vergleichen");
			}
		}

		internal string Zaehler1
		{
			get
			{
				return (string)GetProperty("Zaehler1");
			}
		}

		internal string Zaehler2
		{
			get
			{
				return (string)GetProperty("Zaehler2");
			}
		}

		internal short ZaehlerTyp1
		{
			get
			{
				return (short)GetProperty("ZaehlerTyp1");
			}
		}

		internal short ZaehlerTyp2
		{
			get
			{
				return (short)GetProperty("ZaehlerTyp2");
			}
		}

		/// <summary>
		/// Passes keyNr (boxed as a long) and wie to Einfuegen in that order, and returns its short
		/// result without checking it.
		/// </summary>
		internal short Einfugen(object mandant, long keyNr, int wie)
        {
			return (short) InvokeMethod("Einfuegen", new object[] {keyNr, wie });
		}

	}

	#endregion

	/// <summary>
	/// Wraps the "Waehrung" object: read-only getters plus LoadByID, which looks up a record by its
	/// string ID.
	/// </summary>
	internal class AlibabaWaehrung : AlibabaEnumerableObject
	{

		internal AlibabaWaehrung(object _obj) :
			base(_obj)
		{ }

		public override string ObjectName
		{
			get
			{
				return "Waehrung";
			}
		}

		internal float Kurs
		{
			get
			{
				return (float)GetProperty("Kurs");
			}
		}

		internal string Konto
		{
			get
			{
				return (string)GetProperty("Konto");
			}
		}

		internal short Einheit
		{
			get
			{
				return (short)GetProperty("Einheit");
			}
		}

		internal string ID
		{
			get
			{
				return (string)GetProperty("ID");
			}
		}

		internal short LoadByID(string _id)
		{
			return (short)InvokeMethod("Lesen", new object[] { _id });
		}

	}

	/// <summary>
	/// Wraps the "Zahlbed" object. Some of its values are numbered series, read through methods
	/// that take the series index.
	/// </summary>
	internal class AlibabaZahlbed : AlibabaEnumerableObject
	{

		internal AlibabaZahlbed(object _obj) :
			base(_obj)
		{ }

		internal string ID
		{
			get
			{
				return (string)GetProperty("ID");
			}
		}

		public override string ObjectName
		{
			get
			{
				return "Zahlbed";
			}
		}

		internal decimal LimitMahn
		{
			get
			{
				return (decimal)GetProperty("LimitMahn");
			}
		}

		/// <summary>
		/// Builds the property name by appending the number, so n = 2 reads "MahnGebuer2".
		/// MahnTage, Skonto and Tage work the same way. No range check is made, so n must match a
		/// property the wrapped object actually has.
		/// </summary>
		internal decimal MahnGebuer(int _n)
		{
			return (decimal)GetProperty("MahnGebuer" + _n);
		}

		internal short MahnTage(int _n)
		{
			return (short)GetProperty("MahnTage" + _n);
		}

		internal float Skonto(int _n)
		{
			return (float)GetProperty("Skonto" + _n);
		}

		internal short Tage(int _n)
		{
			return (short)GetProperty("Tage" + _n);
		}

		internal short TageNetto
		{
			get
			{
				return (short)GetProperty("TageNetto");
			}
		}

		internal string Text
		{
			get
			{
				return (string)GetProperty("Text");
			}
		}
	}

}
