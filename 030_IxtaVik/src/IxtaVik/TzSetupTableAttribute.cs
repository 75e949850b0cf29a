/*
 * Attribute naming a table enum and whether it is foreign, which defaults to false. Each
 * constructor looks up the table's TzTableSettingsAttribute through TzAttributProvider at once,
 * and TableName reads the Name from that stored attribute.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzSetupTableAttribute.
	/// </summary>
	public class TzSetupTableAttribute : Attribute
	{
		public readonly Enum Table;
		public readonly TzTableSettingsAttribute TableSettingsAttribute;
		public readonly bool isForeign;

		public TzSetupTableAttribute(object tableEnum)
		{
			this.Table = (Enum) tableEnum;
			this.TableSettingsAttribute = TzAttributProvider.GetTableSettingsAttribute(this.Table);
			this.isForeign = false;
		}

		public TzSetupTableAttribute(object tableEnum, bool isForeign)
		{
			this.Table = (Enum) tableEnum;
			this.TableSettingsAttribute = TzAttributProvider.GetTableSettingsAttribute(this.Table);
			this.isForeign = isForeign;
		}

		public string TableName
		{
			get { return this.TableSettingsAttribute.Name; }
		}

	}
}
