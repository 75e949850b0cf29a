/*
 * Declares a read-only record of text, decimal, date, flag and short values, all exposed by
 * getters only. LoadByOPNr is its one member that takes input: a string key, with a short
 * returned.
 */
using ATM;
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace LORRADEX
{
	public interface IAlibabaOP
	{
		string AdressId
		{
			get;
		}
		string BankId
		{
			get;
		}
		string BankKto
		{
			get;
		}
		string BankNr
		{
			get;
		}
		decimal BetragFaktura
		{
			get;
		}
		decimal Saldo
		{
			get;
		}
		decimal SaldoFW
		{
			get;
		}
		decimal BetragFakturaFW
		{
			get;
		}
		DateTime Datum
		{
			get;
		}
		DateTime FibuDatum
		{
			get;
		}
		DateTime Faellig
		{
			get;
		}
		bool IstKredi
		{
			get;
		}
		string OPNr
		{
			get;
		}
		int PKNr
		{
			get;
		}
		string Referenz
		{
			get;
		}
		string SteuerID
		{
			get;
		}
		string Text
		{
			get;
		}
		decimal Vortrag
		{
			get;
		}
		decimal VortragFW
		{
			get;
		}
		short Zahlungsart
		{
			get;
		}
		string ZbID
		{
			get;
		}
		short MahnStufe
		{
			get;
		}
		/// <summary>
		/// The interface assigns no meaning to the returned short; any result codes are left to the
		/// implementer.
		/// </summary>
		short LoadByOPNr(string OPNumber);
	}
}
