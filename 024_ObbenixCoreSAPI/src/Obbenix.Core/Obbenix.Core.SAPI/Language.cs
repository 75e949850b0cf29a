/*
 * Exposes a language row to COM with Code and Name. ToString joins them as "Code - Name"; for
 * example, code "de" and name "Deutsch" give "de - Deutsch".
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
	[Guid("BD79ECF1-BEC2-4258-BF19-6213FD36285F")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class Language : TzDataRow, ILanguage
	{

		public Language() : 
			base(TzTable.Language)
		{
		}

		public override string ToString()
		{
			return this.Code + " - " + this.Name;
		}

		#region ILanguage Members

		public string Code
		{
			get { return this[TzLanguageFilter.code].StringValue; }
			set { this[TzLanguageFilter.code].Value = value; }
		}
		public string Name
		{
			get { return this[TzLanguageFilter.name].StringValue; }
			set { this[TzLanguageFilter.name].Value = value; }
		}
		#endregion
	}
}
