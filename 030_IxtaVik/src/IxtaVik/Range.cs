using System;

namespace IxtaVik
{
	/// <summary>
	/// Ein Bereich von Minimum bis Maximum (beide eingeschlossen): die freien Belegnummern eines Nummernkreises, die der
	/// Server serialisiert (Tabelle FreeNums) und die Fremdwährungsbewertung (015 TzFormValuationFCAccounts) liest.
	/// </summary>
	public class Range<T> where T : IComparable<T>
	{
		public T Minimum { get; set; }
		public T Maximum { get; set; }

		/// <summary>
		/// true, wenn value im Bereich liegt (Minimum &lt;= value &lt;= Maximum).
		/// </summary>
		public bool ContainsValue(T value)
		{
			return Minimum.CompareTo(value) <= 0 && value.CompareTo(Maximum) <= 0;
		}
	}
}
