/*
 * Read-only contract with an IstEingabeNetto flag, Konto and SteuerID strings, and float Prozent
 * and Quote values.
 */
using ATM;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace LORRADEX
{
	public interface IAlibabaSteuer
	{
		bool IstEingabeNetto
		{
			get;
		}
		string Konto
		{
			get;
		}
		float Prozent
		{
			get;
		}
		float Quote
		{
			get;
		}
		string SteuerID
		{
			get;
		}
	}
}
