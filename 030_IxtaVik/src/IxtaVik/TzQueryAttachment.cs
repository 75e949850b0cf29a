using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace IxtaVik
{
    /// <summary>
    /// Класс, описывающий вложение, передающее вместе с запросом
    /// </summary>
    public class TzQueryAttachment
    {
        /// <summary>
        /// Имя вложения
        /// </summary>
        public readonly string name;

        /// <summary>
        /// Путь к файлу вложения
        /// </summary>
        public readonly string filePath;

        /// <summary>
        /// Размер вложения в байтах
        /// </summary>
        public long size;

        /// <summary>
        /// Возможность удаления файла
        /// </summary>
        public bool removable;

        /// <summary>
        /// Инициализация экземпляра класса <see cref="TzQueryAttachment"/>
        /// </summary>
        /// <param name="name">Имя вложения</param>
        /// <param name="filePath">Путь к файлу вложения</param>
        /// <param name="useTemp">Возможность использовать временный файл</param>
        /// <param name="size">Размер вложения в байтах</param>
        public TzQueryAttachment(string name, string filePath, bool useTemp = false, long size = 0L)
        {
            this.name = name;
            this.filePath = filePath;
            this.size = size;

            // With useTemp, the file is copied to a new temp file and filePath points to the copy,
            // which Remove may later delete. size keeps the value passed in and is not taken from
            // the copy.
            if (useTemp)
            {
                removable = true;
                string tempFilePath = TzTypesSettings.GetTempFileName(false);

                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    // The length is read once. The copy stops at this length even if the source
                    // grows, and ends early if the source shrinks and Read returns 0.
                    long totalLength = fs.Length;

                    // Mono sperrt eine nur lesend geöffnete Datei nicht (IOException "Lock violation", z.B. das Protokoll des
                    // Servers): dann wird ohne Sperre bis zur gelesenen Länge kopiert
                    bool locked = false;
                    try
                    {
                        // Locks the range being copied so other processes cannot write to it
                        // during the copy.
                        fs.Lock(0L, totalLength);
                        locked = true;
                    }
                    catch (IOException)
                    {
                    }

                    try
                    {
                        int len = TzTypesSettings.BufferFileSize;
                        byte[] buff = new byte[len];
                        long posRead = 0L;

                        // CreateNew throws IOException if the temp path already exists, so an
                        // existing file is never overwritten.
                        using (FileStream ft = new FileStream(tempFilePath, FileMode.CreateNew, FileAccess.Write))
                        {
                            while (posRead < totalLength)
                            {
                                long l = totalLength - posRead;

                                int read = fs.Read(buff, 0, l < len ? (int)l : len);
                                if (read <= 0)
                                    break;
                                posRead += read;

                                ft.Write(buff, 0, read);
                            }
                        }

                        // Assigned only after the copy loop has finished.
                        this.filePath = tempFilePath;
                    }
                    finally
                    {
                        // Unlock must use the same offset and length as the Lock above.
                        if (locked)
                            fs.Unlock(0L, totalLength);
                    }
                }
            }
        }

        /// <summary>
        /// Создает копию текущего экземпляра <see cref="TzQueryAttachment"/>
        /// </summary>
        /// <returns>копия текущего экземпляра <see cref="TzQueryAttachment"/></returns>
        public TzQueryAttachment Copy()
        {
            // The copy refers to the same file and keeps removable, so Remove on either instance
            // deletes the file the other still points to. size starts at 0 until Add sets it.
            return new TzQueryAttachment(name, filePath) { removable = removable };
        }

        /// <summary>
        /// Удаляет временный файл текущего экземпляра <see cref="TzQueryAttachment"/> (возможность удаления должна быть определена)
        /// </summary>
        public void Remove()
        {
            if (removable)
            {
                TzUtils.DeleteFile(filePath, false);
            }
        }
    }

    /// <summary>
    /// Класс, описывающий список вложений запроса
    /// </summary>
    public class TzQueryAttachments : IEnumerable
    {
        /// <summary>
        /// Список вложений
        /// </summary>
        List<TzQueryAttachment> list;

        /// <summary>
        /// Соответствие - имя вложения / индекс вложения в списке вложений
        /// </summary>
        Dictionary<string, int> hash;

        internal TzQueryAttachments()
        {
            list = new List<TzQueryAttachment>();
            hash = new Dictionary<string, int>();
        }

        /// <summary>
        /// Возвращает количество вложений (максимальное значение - 255)
        /// </summary>
        public byte Count
        {
            // The cast cannot truncate because Add refuses a 256th attachment.
            get { return (byte)list.Count; }
        }

        /// <summary>
        /// Возвращает вложение текущего экземпляра <see cref="TzQueryAttachments"/> по индексу
        /// </summary>
        /// <param name="index">Индекс вложения</param>
        /// <returns>Вложение</returns>
        public TzQueryAttachment this[int index]
        {
            get
            {
                // Out-of-range indexes return null instead of throwing; the name indexer relies on
                // this by passing -1 for an unknown name.
                if (index < 0 || index > Count - 1) return null;
                return list[index];
            }
        }

        /// <summary>
        /// Возвращает вложение текущего экземпляра <see cref="TzQueryAttachments"/> по имени вложения
        /// </summary>
        /// <param name="name">Имя вложения</param>
        /// <returns>Вложение</returns>
        public TzQueryAttachment this[string name]
        {
            get
            {
                int index = -1;
                if (Contains(name)) index = hash[name];
                return this[index];
            }
        }

        /// <summary>
        /// Удаляет все вложения из текущего экземпляра <see cref="TzQueryAttachments"/>
        /// </summary>
        public void Clear()
        {
            // The attachments are only forgotten; their files are not deleted because Remove is
            // not called.
            list.Clear();
            hash.Clear();
        }

        /// <summary>
        /// Добавляет вложение в текущий экземпляр TzQueryAttachments
        /// </summary>
        /// <param name="attachment">Вложение <see cref="TzQueryAttachment"/></param>
        public void Add(TzQueryAttachment attachment)
        {
            // Rejects a 256th attachment, a duplicate name and a missing file. A null name throws
            // ArgumentNullException from ContainsKey.
            if (list.Count >= 255 || hash.ContainsKey(attachment.name) || !File.Exists(attachment.filePath))
            {
                throw new Exception("Add QueryAttachment Exception");
            }

            // The index taken before adding equals the position in list. Items are never removed
            // one by one, so stored indexes stay valid until Clear.
            int index = Count;
            list.Add(attachment);
            hash.Add(attachment.name, index);

            FileInfo fi = new FileInfo(attachment.filePath);
            // Replaces whatever size was passed to the constructor with the file's current length.
            attachment.size = fi.Length;
        }

        /// <summary>
        /// Определяет, существует ли вложение в экземпляре TzQueryAttachments
        /// </summary>
        /// <returns>Признак существования</returns>
        public bool Contains(string name)
        {
            return hash.ContainsKey(name);
        }

        /// <summary>
        /// Возвращает перечислитель для экземпляра TzQueryAttachments
        /// </summary>
        /// <returns>Перечислитель по вложениям <see cref="TzQueryAttachment"/></returns>
        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
