/*
 * Describes one named file attached to a query, and can hold its own temporary copy of that file.
 * With useTemp, the constructor copies the source into a temp file and points filePath at that
 * copy. It also marks the copy removable, so Remove deletes only such copies, while Delete erases
 * whatever file filePath names.
 */
using System.IO;
using TelneZa;

namespace IxtaVik
{
	public class QueryAttachment
	{
		/// <summary>имя файла</summary>
		public readonly string name;
		/// <summary>Путь к файлу</summary>
		public readonly string filePath;
		/// <summary>размер файла</summary>
		public long size;
		/// <summary>файл нуждается в удалении</summary>
		public bool removable;

		public QueryAttachment(string name, string filePath, bool useTemp = false, long size = 0)
		{
			this.name = name;
			this.filePath = filePath;
			this.size = size;
			if(useTemp)
			{
				removable = true;
				//Копируем стандартно (кусками)
				string tempFilePath = Utils.GetTempFileName(false);
				using(var fsRead = new FileStream(filePath, FileMode.Open, FileAccess.Read))
				{
					var tempFileSize = fsRead.Length;
					// The whole source range stays locked for the duration of the copy and is
					// unlocked in finally even if copying throws.
					fsRead.Lock(0, tempFileSize);
					try
					{
						var bufferSize = Types.BufferFileSize;
						var copyBytes = new byte[bufferSize];
						long copyedBytes = 0;
						using(var fsWrite = new FileStream(tempFilePath, FileMode.CreateNew, FileAccess.Write))
						{
							while(copyedBytes < tempFileSize)
							{
								long remain = tempFileSize - copyedBytes;
								// Each pass asks for at most one buffer, less for the tail: a
								// 10-byte file with a 4-byte buffer requests 4, 4, then 2.
								int read = fsRead.Read(copyBytes, 0, remain < bufferSize ? (int)remain : bufferSize);
								copyedBytes += read;
								fsWrite.Write(copyBytes, 0, read);
							}
						}
						this.filePath = tempFilePath;
					}
					finally
					{
						fsRead.Unlock(0, tempFileSize);
					}
				}
			}
		}

		/// <summary>создает копию QueryAttachment</summary>
		public QueryAttachment Copy()
		{
			// The copy shares the same path instead of duplicating the file, and its size starts
			// at 0 until QueryAttachments.Add measures it.
			return new QueryAttachment(name, filePath)
			{
				removable = removable
			};
		}

		/// <summary>удаляем файл</summary>
		public void Remove()
		{
			if(removable)
				TzUtils.DeleteFile(filePath);
		}

		/// <summary>физическое удаление файла с диска</summary>
		public void Delete()
		{
			if(File.Exists(filePath))
				File.Delete(filePath);
		}
	}
}
