using System;
using System.Data;
using ObbenixBLL.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// DefaultTextManager for payment module.
	/// </summary>
	public class PaymentDefaultTextManager : DefaultTextManager<TzPaymentPostingTextTypes>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="jokerType">Typ des Hauptjokers</param>
		/// <param name="dt">Data-Tabelle in der die default-Werte entahlten sind</param>
		public PaymentDefaultTextManager(Type jokerType, DataTable dt) : base(jokerType, dt, TzPaymentPostingTextTypes.Bewegungssatz)
		{

		}

		/// <summary>
		/// Anhand des Payment-Bewegungstypes den enum TzPaymentPostingTextTypes zurückliefern.
		/// Bestimmt für welches Payment welcher Text in der Payment-Tabelle gelesen wird.
		/// Wird als Index verwendet. Muss im abstrakten Ableitungsn per new neudefiniert werden.
		/// </summary>
		/// <param name="postingType">Typ der Bewegung</param>
		/// <returns>Eintrag aus dem enum TzPaymentPostingTextTypes</returns>
		public new TzPaymentPostingTextTypes GetTextTypeByPostingType(TzPostingType postingType)
		{
			switch(postingType)
			{
				case TzPostingType.Payment:
					return TzPaymentPostingTextTypes.ZahlungSkonto;
				case TzPostingType.Prepayment:
					return TzPaymentPostingTextTypes.ZahlungAbschlag;
				case TzPostingType.CreditNote:
					return TzPaymentPostingTextTypes.ZahlungGutschrift;
				case TzPostingType.DirectPayment:
					return TzPaymentPostingTextTypes.ZahlungDirektZahlung;
				default:
					return TzPaymentPostingTextTypes.Bewegungssatz;
			}
		}

	}
}
