/*
 * Attribute naming the two fields of a table that record the modification date and user; both
 * arguments must be enum values or the casts throw.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzModifyTableAttribute.
	/// </summary>
	public class TzModifyTableAttribute : Attribute
	{
		public readonly Enum ModifyDateField;
		public readonly Enum ModifyUserField;

		public TzModifyTableAttribute(object modifyDateField, object modifyUserField)
		{
			this.ModifyDateField = (Enum) modifyDateField;
			this.ModifyUserField = (Enum) modifyUserField;
		}
	}

}
