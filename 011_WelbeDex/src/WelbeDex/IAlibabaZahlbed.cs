/*
 * Exposes ID, Text and TageNetto, plus four lookups keyed by an int level, each with its own
 * return type.
 */
using ATM;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace LORRADEX
{
	public interface IAlibabaZahlbed
	{
		string ID
		{
			get;
		}
		string Text
		{
			get;
		}
		short TageNetto
		{
			get;
		}
		short Tage(int level);
		short MahnTage(int level);
		decimal MahnGebuer(int level);
		float Skonto(int level);
	}
}
