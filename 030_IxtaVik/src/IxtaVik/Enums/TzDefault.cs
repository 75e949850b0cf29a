using System;

namespace IxtaVik
{
	/// <summary>
	/// Vorgaben, die der Client mit CMD_NUMRANGE_SETDEFAULT setzt (Tabelle "IsDefault": defEnum, defTable, defValue).
	/// Mit defTable = <see cref="TzTable.FiscalYear"/> liest der Server defEnum als <see cref="TzFiscalYearFilter"/>.
	/// </summary>
	public enum TzDefault
	{
		// Standard-Nummernkreis des Geschäftsjahres
		NumRangeFID = (int)TzFiscalYearFilter.defDocumentNumberFID,
	}
}
