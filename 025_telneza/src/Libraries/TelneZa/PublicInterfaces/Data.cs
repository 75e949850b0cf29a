/*
 * Enumerations with fixed GUIDs give payment methods, person roles, posting kinds and transaction
 * kinds stable integer values.
 */
using System;
using System.Runtime.InteropServices;

// XPTBL:  Constants table for all object types
namespace TelneZa
{
	[Guid("898F1EB1-538C-4D35-A7E1-1D4BB7E12C04")]
	public enum PaymentType
	{
		/// <summary>
		/// All sits below None at -1, so None is 0, ESR is 1 and QR ends at 11.
		/// </summary>
		All = -1,
		None,
		ESR,
		RoterESBank,
		RoterESPost,
		RoterESTreuhand,
		LSV,
		Manual,
		Postmandant,
		Fremdwauhrung,
		IBAN,
		SEPA,
		QR
	}

	[Guid("31821B30-2A65-4107-8850-40B58F80A55A")]
	public enum PersonRole
	{
		/// <summary>
		/// No role has value 0; Debtor is 2 and Creditor is 3.
		/// </summary>
		Party = 1,
		Debtor,
		Creditor
	}

	[Guid("9FEF7E24-6664-4690-8DE3-A9F1E128BD99")]
	public enum PostingType
	{
		None = 0,
		Compound,
		Invoice,
		Payment,
		WriteOff,
		Discount,
		Fee,
		Difference
	}

	[Guid("9CB17C80-7D50-4092-A6A0-7EF3CCA6D9A7")]
	public enum TransactionType
	{
		None,
		Simple,
		Compound,
		Invoice,
		Payment
	}
}
