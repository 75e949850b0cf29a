using System;

namespace PelriDor
{
	/// <summary>
	/// Wert einer Gitterzelle mit TableButtonEdit, der (noch) keine gewählte Zeile ist (015 FormPayslipOCR:
	/// unbekannte Partei, mehrere passende Parteien); fid: die Zeile, -1 keine.
	/// </summary>
	public class TableButtonEditValue
	{
		public readonly int FID;

		public TableButtonEditValue(int fid)
		{
			FID = fid;
		}
	}

	/// <summary>
	/// Mehrere passende Zeilen: Values ist die Liste ihrer Nummern für einen Filter "Spalte IN (Values)".
	/// </summary>
	public class TableButtonEditValues : TableButtonEditValue
	{
		public readonly string Values;

		public TableButtonEditValues(int[] values)
			: base(-1)
		{
			Values = String.Join(",", values);
		}
	}
}
