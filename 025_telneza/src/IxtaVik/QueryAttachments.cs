/*
 * Keeps up to 255 query attachments in list order, plus a dictionary from name to list index so
 * lookups by name need no scan. Add checks each attachment and fills in its size from the file on
 * disk.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace IxtaVik
{
	///<summary>Вложения запроса</summary>
	public class QueryAttachments : List<QueryAttachment>
	{
		/// <summary>хеш для быстрого поиска</summary>
		private Dictionary<string, int> hash;

		public QueryAttachments()
		{
			hash = new Dictionary<string, int>();
		}

		/// <summary>количество элементов</summary>
		public new byte Count { get { return (byte)base.Count; } }

		/// <summary>возвращает элемент по имени</summary>
		public QueryAttachment this[string name]
		{
			get
			{
				int index = -1;
				if(Contains(name))
				{
					index = hash[name];
				}
				// An unknown name leaves index at -1, which the list indexer rejects with
				// ArgumentOutOfRangeException.
				return base[index];
			}
		}

		/// <summary>удаление всех элементов</summary>
		public new void Clear()
		{
			base.Clear();
			// Both collections are cleared together so stored indexes never point past the list.
			hash.Clear();
		}

		/// <summary>добавление файла</summary>
		public new void Add(QueryAttachment attachment)
		{
			// Rejects a full list, a name already present, or a path with no file on disk.
			if(base.Count >= 255 || hash.ContainsKey(attachment.name) || !File.Exists(attachment.filePath))
				throw new Exception("Add QueryAttachment Exception");

			// Read before adding, the count equals the new element's position.
			int index = Count;
			base.Add(attachment);
			hash.Add(attachment.name, index);
			FileInfo fInfo = new FileInfo(attachment.filePath);
			attachment.size = fInfo.Length;
		}

		/// <summary>есть ли файл в массиве по имени</summary>
		public bool Contains(string name)
		{
			return hash.ContainsKey(name);
		}
	}
}
