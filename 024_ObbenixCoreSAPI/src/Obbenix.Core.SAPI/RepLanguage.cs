/*
 * Exposes a row of the report language table through IRepLanguage as a read-only id, code and
 * name, with code and name trimmed of surrounding whitespace.
 */
using System;
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{

	/// <summary>
	/// A Report Language as defined for ObbenixReports
	/// </summary>
	[Guid("6D739A61-3D12-4211-938D-6323EBFACD2B")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class RepLanguage : TzDataRow, IRepLanguage
	{
		public RepLanguage()
			: base(TzTable.RepLanguage)
		{
		}

		#region IRepLanguage Members

		/// <summary>
		/// The id is reachable only through the IRepLanguage interface, not on the class itself.
		/// </summary>
		int IRepLanguage.ID
		{
			get { return this[TzRepLanguageFilter.repLanguageID].IntValue; }
		}

		public string Code
		{
			get { return this[TzRepLanguageFilter.code].StringTrimValue; }
		}
		public string Name
		{
			get { return this[TzRepLanguageFilter.name].StringTrimValue; }
		}

		#endregion
	}
}
