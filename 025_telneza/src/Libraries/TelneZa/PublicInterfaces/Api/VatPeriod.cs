using System;
using System.Linq;
using System.Runtime.InteropServices;


namespace TelneZa
{
	/// <summary>
	///     A VAT period states from which date it is valid.
	///</summary>
	[ComVisible(true)]
	[Guid("1748D5E9-6F62-4593-8489-6D0DC24AEF2E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IVATPeriod
	{

		#region properties 
		#region normal (non-static) properties // 
		/// <summary>
		/// The underlying primary key of the VAT period 
		/// </summary>
		[DispId(0)]
		Int32 ID { get; set; }
		/// <summary>
		/// BeginDate of the VAT period
		/// </summary>
		[DispId(1)]
		DateTime DateFrom { get; set; }
		/// <summary>
		/// Resets the VAT period back to its default state
		/// </summary>
		[DispId(100)]
		void Reset();
		#endregion // normal (non-static) properties
		#endregion // Properties 

	}
}
