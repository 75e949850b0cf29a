using System;
using System.Runtime.InteropServices;
namespace TelneZa
{
	/// <summary>
	///   <para>A VAT is an addon to turnover;</para>
	///   <para>
	///    a VAT component is differentiated if the VAT is added to the net amount
	///    (exclusive VAT) or included into the amount (inclusive VAT).
	/// </para> 
	/// </summary>
	[ComVisible(true)]
	[Guid("D3DB4054-A539-4E00-8BF8-357EBEA457F9"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IVAT
	{
		[DispId(0)]
		Int32 ID { get; set; }

		[DispId(1)]
		Int32 AccountFID { get; }

		[DispId(2)]
		String Code { get; set; }

		[DispId(3)]
		String Description { get; set; }

		[DispId(4)]
		Boolean IsInclusive { get; set; }

		[DispId(5)]
		Boolean IsInputTax { get; }

		[DispId(6)]
		Decimal Quote
		{
			[return: MarshalAs(UnmanagedType.Currency)]
			get;
			[param: MarshalAs(UnmanagedType.Currency)]
			set;
		}

		[DispId(7)]
		Decimal Rate
		{
			[return: MarshalAs(UnmanagedType.Currency)]
			get;
			[param: MarshalAs(UnmanagedType.Currency)]
			set;
		}
		[DispId(8)]
		Int32 VatPeriodFID { get; set; }
		[DispId(9)]
		String AccountCode { get; }

		/// <summary>
		/// Resets the VAT back to its default state
		/// </summary>
		[DispId(100)]
		void Reset();
	}

}
