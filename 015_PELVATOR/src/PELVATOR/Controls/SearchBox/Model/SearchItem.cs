/*
 * Wraps a data row with its party id and zero-based position among all matches.
 */
using System;
using System.Data;

namespace PelvaTor.Controls.SearchBox.Model
{
	public class SearchItem
	{
		public SearchItem(int id, DataRow dr, int index)
		{
			DataRow = dr;
			Index = index;
			Id = id;
		}
		
		public int Id {get; }
		public int Index { get; }

		public DataRow DataRow { get; }

		public string GetValue(string cellName)
		{
			// A DBNull cell converts to an empty string.
			return DataRow[cellName]?.ToString() ?? string.Empty;
		}
	}
}
