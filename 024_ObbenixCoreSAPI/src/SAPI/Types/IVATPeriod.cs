/*
 * Declares a dispatch-only COM interface for a VAT period together with fixed enumerations for
 * user groups, transactions, postings, person roles and payment types. The explicit GUIDs and
 * DispIds fix the COM identity that late-bound callers depend on.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaVel
{
	[Guid("23D6823D-93D4-44e7-B431-63780116F274")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IVATPeriod
	{
		[DispId(0)]
		int ID
		{
			get; set;
		}

		[DispId(1)]
		System.DateTime DateFrom
		{
			get; set;
		}

		/// <summary>
		/// Reset uses DispId 100, apart from the property IDs 0 and 1.
		/// </summary>
		[DispId(100)]
		void Reset();
	}

	[Guid("FF327DAC-EAA7-4391-A416-DB9E5C163115")]
	public enum UserGroupType
	{
		Unknown = 0,
		Admin = 1,
		PowerUser = 2,
		Guest = 3
	}

	[Guid("E01EF247-6655-4d4b-9038-82039E5324D7")]
	public enum TransactionType
	{
		None = 0,
		Simple = 1,
		Compound = 2,
		Invoice = 3,
		Payment = 4
	}

	[Guid("E874DB5E-1560-481e-8EE3-47F888E8B820")]
	public enum PostingType
	{
		None = 0,
		Compound = 1,
		Invoice = 2,
		Payment = 3,
		WriteOff = 4,
		Discount = 5,
		Fee = 6,
		Difference = 7
	}

	[Guid("68E298E5-196C-4081-8A2E-E79119B8F3CA")]
	public enum PersonRole
	{
		/// <summary>
		/// PersonRole starts at 1, so its default value 0 matches no member.
		/// </summary>
		Party = 1,
		Debtor = 2,
		Creditor = 3
	}

	[Guid("5055186B-F40C-4780-9874-DA55783AF970")]
	public enum PaymentType
	{
		/// <summary>
		/// All is -1, outside the 0 to 11 range of the other members.
		/// </summary>
		All = -1,
		None = 0,
		ESR = 1,
		RoterESBank = 2,
		RoterESPost = 3,
		RoterESTreuhand = 4,
		LSV = 5,
		Manual = 6,
		Postmandant = 7,
		Fremdwauhrung = 8,
		IBAN = 9,
		SEPA = 10,
		QR = 11
	}
}
