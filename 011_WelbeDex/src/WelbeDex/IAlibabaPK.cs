/*
 * Declares a read-only record of text, decimal, short and flag values, keyed by an int PKNr that
 * LoadByPKNr takes as its only input. Unlike IAlibabaOP, which spells it AdressId, this interface
 * names its address property AdressID, so code that reads both by name must use each spelling.
 */
using ATM;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace LORRADEX
{
    public interface IAlibabaPK
    {
        string AdressID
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
        string Code
        {
            get;
        }
        string GKontoNr
        {
            get;
        }
        bool IstKredi
        {
            get;
        }
        string KontaktPerson
        {
            get;
        }
        string KontaktTelefon
        {
            get;
        }
        string KontoNr
        {
            get;
        }
        decimal Kreditlimite
        {
            get;
        }
        string KundenNr
        {
            get;
        }
        short Mahnlock
        {
            get;
        }
        string PkIndex
        {
            get;
        }
		int PKNr
		{
			get;
		}
        decimal Umsatz
        {
            get;
        }
        decimal Umsatz1
        {
            get;
        }
        decimal Umsatz2
        {
            get;
        }
        string Zahlungsbedingung
        {
            get;
        }
        short Zahlungsart
        {
            get;
        }
        string IBAN
        {
            get;
        }

        /// <summary>
        /// The key is an int, the same type as PKNr here and PKNr on IAlibabaOP; the short return
        /// has no codes defined by this interface.
        /// </summary>
        short LoadByPKNr(int _pkNr);
    }
}
