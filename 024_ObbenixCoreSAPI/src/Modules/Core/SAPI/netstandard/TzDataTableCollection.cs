/*
 * Keeps an ordered list of TzDataTable objects that callers can look up by position or by an enum
 * key, add to, remove from and enumerate. Removing by table finds its index first and then removes
 * at that index after a range check.
 */
using System;
using System.Collections;

namespace IxtaVik
{
	public class TzDataTableCollection : IEnumerable, IDisposable
	{
		private TzDataSet dataSet;

		private ArrayList tables;

		public int Count => tables.Count;

		public TzDataTable this[int index]
		{
			get
			{
				return tables[index] as TzDataTable;
			}
			set
			{
				tables[index] = value;
			}
		}

		/// <summary>
		/// Scans in list order and returns the first table whose Table value Equals the key, or
		/// null if none matches.
		/// </summary>
		public TzDataTable this[Enum tableEnum]
		{
			get
			{
				foreach (TzDataTable table in tables)
				{
					if (table.Table.Equals(tableEnum))
					{
						return table;
					}
				}
				return null;
			}
		}

		public TzDataTableCollection(TzDataSet dataSet)
		{
			tables = new ArrayList();
			this.dataSet = dataSet;
		}

		~TzDataTableCollection()
		{
			Dispose(false);
		}

		public void Clear()
		{
			tables.Clear();
		}

		/// <summary>
		/// Null is refused with false. A table already present is removed and then appended, so
		/// re-adding moves it to the end: [A,B] plus A gives [B,A].
		/// </summary>
		public bool Add(TzDataTable table)
		{
			if (ValidTable(table))
			{
				if (Contains(table))
				{
					tables.Remove(table);
				}
				tables.Add(table);
				return true;
			}
			return false;
		}

		public bool Contains(TzDataTable table)
		{
			return tables.Contains(table);
		}

		public int IndexOf(TzDataTable table)
		{
			if (Contains(table))
			{
				return tables.IndexOf(table);
			}
			return -1;
		}

		public bool Remove(TzDataTable table)
		{
			int num = IndexOf(table);
			if (num != -1)
			{
				return RemoveAt(num);
			}
			return false;
		}

		public bool RemoveAt(int index)
		{
			if (ValidIndex(index))
			{
				tables.RemoveAt(index);
				return true;
			}
			return false;
		}

		public bool ValidTable(TzDataTable table)
		{
			return table != null;
		}

		public bool ValidIndex(int index)
		{
			return index >= 0 && index < Count;
		}

		/// <summary>
		/// Only the disposing path clears the list and sets it to null, so Count, the indexers and
		/// enumeration cannot be used afterwards. The finalizer passes false and leaves the list as
		/// it is.
		/// </summary>
		private void Dispose(bool disposing)
		{
			lock (this)
			{
				if (disposing && tables != null)
				{
					Clear();
					tables = null;
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			return tables.GetEnumerator();
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
			Dispose(disposing: true);
		}
	}
}
