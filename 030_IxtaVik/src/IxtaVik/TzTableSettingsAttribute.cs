/*
 * Attribute describing a table: its name, filter and foreign filter types, key enum, identifying
 * fields and virtual flag. When a key enum is given, its short name is looked up through
 * TzAttributProvider and kept in KeyEnumName; otherwise KeyEnumName stays null. ToString returns
 * the name.
 */
using System;

namespace IxtaVik
{
	public class TzTableSettingsAttribute : Attribute
	{
		public readonly string Name;
		public readonly Type FilterType;
		public readonly Type ForeignFilterType;
		public readonly Enum KeyEnum;
		public readonly object[] IdentFields;
		public readonly bool IsVirtual;
		public readonly string KeyEnumName;

        public TzTableSettingsAttribute(bool isVirtual, string Name, Type FilterType, Type ForeignFilterType, object KeyEnum)
		{
			this.Name = Name;

			this.FilterType = FilterType;
			this.ForeignFilterType = ForeignFilterType;

			this.KeyEnum = (Enum) KeyEnum;
			// Without explicit ident fields the key enum is the only one; a null key still gives a
			// one-element array holding null.
			this.IdentFields = new object[] {this.KeyEnum};
			this.IsVirtual = isVirtual;

			if (this.KeyEnum != null)
			{
				this.KeyEnumName = TzAttributProvider.GetShortName(this.KeyEnum);
			}
		}

		public TzTableSettingsAttribute(bool isVirtual, string Name, Type FilterType, Type ForeignFilterType, object KeyEnum, object[] identFields)
		{
			this.Name = Name;

			this.FilterType = FilterType;
			this.ForeignFilterType = ForeignFilterType;

			this.KeyEnum = (Enum) KeyEnum;
			// The given array is kept as passed, null included.
			this.IdentFields = identFields;

			this.IsVirtual = isVirtual;
			if (this.KeyEnum != null)
			{
				this.KeyEnumName = TzAttributProvider.GetShortName(this.KeyEnum);
			}
		}

        /// <summary>
        /// Gets current table name
        /// </summary>
        /// <returns>Current table name</returns>
        public override string ToString()
        {
            return Name;
        }
    }
}
