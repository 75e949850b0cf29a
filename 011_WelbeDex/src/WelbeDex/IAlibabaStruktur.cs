/*
 * Exposes a record loaded either by an int KeyNr or by a string KeyId together with an int type.
 * Most members are read-only; only Bezeichnung, Bezeichnung2, KeyId, Typ and WurzelTyp have
 * setters.
 */
using ATM;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace LORRADEX
{
	public interface IAlibabaStruktur
	{
		short AbstandVorher
		{
			get;
		}
		string Bezeichnung
		{
			get;
			set;
		}
		string Bezeichnung2
		{
			get;
			set;
		}
		string CompareID
		{
			get;
		}
		bool FlagNeueSeite
		{
			get;
		}
		bool IstHaben
		{
			get;
		}
		string KeyId
		{
			get;
			set;
		}
		int KeyNr
		{
			get;
		}
		int KeyBruder
		{
			get;
		}
		int KeySohn
		{
			get;
		}
		short Typ
		{
			get;
			set;
		}
		bool Unsichtbar
		{
			get;
		}
		int KeyVater
		{
			get;
		}
		short WurzelTyp
		{
			get;
			set;
		}
		bool Vergleichen
		{
			get;
		}
		string Zaehler1
		{
			get;
		}
		string Zaehler2
		{
			get;
		}
		short ZaehlerTyp1
		{
			get;
		}
		short ZaehlerTyp2
		{
			get;
		}
		short LoadByKeyNr(int _keyNr);
		short LoadByKeyId(string _keyId, int _typ);
		/// <summary>
		/// keyNr is a long here, while KeyNr and LoadByKeyNr use int.
		/// </summary>
		short Einfugen(object mandant, long keyNr, int wie);
		void SelectCoa(int _coaId);
	}
}
