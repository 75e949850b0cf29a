/*
 * Exposes an interest row to COM with one property, Name, read through StringTrimValue and written
 * as given.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
	[Guid("08AB9C41-834C-4A3D-B015-B3ED0D070E8C")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class Interest : TzDataRow, IInterest
	{
		public Interest() :
			base(TzTable.Interest)
		{
		}

		public string Name
		{
			get { return this[TzInterestFilter.name].StringTrimValue; }
			set { this[TzInterestFilter.name].Value = value; }
		}
	}
}
