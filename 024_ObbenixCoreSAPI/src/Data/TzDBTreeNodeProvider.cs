/*
 * Describes a tree node backed by a data row, with its own ID, parent ID and order, and with
 * summary fields, an AddSummary method and parent fields.
 */
using System;
using IxtaVik;

namespace IxtaVik
{
	/// <summary>
	/// Interface ITzDBTreeNode description.
	/// </summary>
	public interface ITzDBTreeNode
	{
		int ItemID { get; set; }
		int ParentItemFID { get; set; }
		int ItemOrder { get; set; }
		TzDataRow GetDataRow();
		Enum[] GetSummaryFields();
		void AddSummary(Enum field, object value);
		Enum[] GetParentFields();
	}
}
