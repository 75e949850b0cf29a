/*
 * Exposes four read-only values: string ID and Konto, float Kurs and short Einheit.
 */
using ATM;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace LORRADEX
{
	public interface IAlibabaWaehrung
	{
		string ID
		{
			get;
		}
		float Kurs
		{
			get;
		}
		short Einheit
		{
			get;
		}
		string Konto
		{
			get;
		}
	}
}
