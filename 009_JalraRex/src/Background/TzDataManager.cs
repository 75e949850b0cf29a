/*
 * Groups integer values under integer keys, keeping one list per key; values are appended in order
 * and duplicates are kept.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using IxtaVik;

namespace JalraRex
{
	public class TzImportHashtable
	{
		private Dictionary<int, List<int>> _dict = new Dictionary<int, List<int>>();

		/// <summary>
		/// The list is created on first use of a key, e.g. Add(3,7) then Add(3,7) stores [7,7] and
		/// Count stays 1, since Count counts keys.
		/// </summary>
		public void Add(int key, int value)
		{
			List<int> l;
			if (_dict.ContainsKey(key))
				l = _dict[key];
			else
			{
				l = new List<int>();
				_dict.Add(key, l);

			}
			l.Add(value);
		}

		public int Count { get { return _dict.Count; } }
		public ICollection<int> Keys { get { return _dict.Keys; } }
		public ICollection<List<int>> Values { get { return _dict.Values; } }

		/// <summary>
		/// A missing key yields a new empty list that is not stored, so adding to it changes
		/// nothing.
		/// </summary>
		public List<int> this[int key]
		{
			get
			{
				if (_dict.ContainsKey(key))
					return _dict[key];
				else
					return new List<int>();
			}
		}

		public void Clear()
		{
			_dict.Clear();
		}

		public bool Contains(int key)
		{
			return _dict.ContainsKey(key);
		}
	}
}
