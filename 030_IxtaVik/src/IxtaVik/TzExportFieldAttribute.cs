/*
 * Attribute giving a field's export kind, which defaults to Exportable.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzExportFieldAttribute.
	/// </summary>
	public class TzExportFieldAttribute : Attribute
	{
		public readonly TzExportFieldKind ExportKind;

		public TzExportFieldAttribute()
		{
			ExportKind = TzExportFieldKind.Exportable;
		}

		public TzExportFieldAttribute(object exportKind)
		{
			// The object is unboxed to TzExportFieldKind; a value of an unrelated type throws
			// InvalidCastException here.
			ExportKind = (TzExportFieldKind) exportKind;
		}
	}
}
