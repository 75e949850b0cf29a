/*
 * A List<T> of data rows that also implements IData with its own cursor: Reset sets it before the
 * first item, MoveNext steps it and Current returns null until the first MoveNext.
 */
namespace DradaVel
{
	using System.Collections.Generic;
  using IxtaVik;
	using System.Runtime.InteropServices;


	[ComVisible(false)]
	public class DataRowList<T>
		: List<T> 
	  , IData
	  where T : TzDataRow
	{
		public new T this[int index]
		{
			get { return base[index]; }
			set { base[index] = value; }
		}
		public override string ToString()
		{
			return "Count = " + this.Count.ToString();
		}

		#region IData Members

		int IData.Count
		{
			get  { return this.Count; }
		}

		object IData.GetItem(int index)
		{
			return this[index];
		}

		private int index = -1;

		void IData.Reset()
		{
			index = -1;
		}

		bool IData.MoveNext()
		{
			index++;
			return index < Count;
		}

		object IData.Current
		{
			get
			{
				if (index == -1) return null;
				else return this[index];
			}
		}

		int IData.Add(object record)
		{
			// A record that is not a T becomes null and is still added; the returned index is its
			// position at the end.
			T row = record as T;
			Add(row);
			return Count - 1;
		}

		void IData.Remove(object record)
		{
			T row = record as T;
			this.Remove(row);
		}

		void IData.Clear()
		{
			Clear();
		}

		#endregion
	}
}
