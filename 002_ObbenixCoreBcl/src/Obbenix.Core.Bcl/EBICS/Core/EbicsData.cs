using System;
using System.IO;
using System.Text;
using System.Xml;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Auftrags- oder Antwortdaten als Bytefolge, die stückweise aufgebaut werden kann
    /// </summary>
    public class EbicsData
    {
        private readonly MemoryStream _data = new MemoryStream();

        public EbicsData()
        {
            LastUpdate = DateTime.Now;
        }

        public EbicsData(byte[] data) : this()
        {
            AddBytes(data);
        }

        /// <summary>
        /// XML-Dokument als UTF-8 ohne Byte-Order-Mark
        /// </summary>
        public EbicsData(XmlDocument document) : this()
        {
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = false };
            using (var stream = new MemoryStream())
            {
                using (var writer = XmlWriter.Create(stream, settings))
                    document.Save(writer);
                AddBytes(stream.ToArray());
            }
        }

        /// <summary>
        /// Text in der Kodierung; removeBom: ein führendes Byte-Order-Mark im Text wird weggelassen
        /// </summary>
        public EbicsData(string data, Encoding encoding, bool removeBom) : this()
        {
            if (removeBom && data.Length > 0 && data[0] == '\uFEFF')
                data = data.Substring(1);
            AddBytes(encoding.GetBytes(data));
        }

        public byte[] Data { get { return _data.ToArray(); } }

        public int Length { get { return (int)_data.Length; } }

        /// <summary>
        /// Zeitpunkt der letzten Änderung (für den Zwischenspeicher der vorbereiteten Daten)
        /// </summary>
        public DateTime LastUpdate { get; private set; }

        public void AddBytes(byte[] bytes)
        {
            if (bytes == null)
                return;
            _data.Write(bytes, 0, bytes.Length);
            Touch();
        }

        public void AddString(string text)
        {
            AddBytes(Encoding.ASCII.GetBytes(text));
        }

        public void FillBytes(byte value, int count)
        {
            for (int i = 0; i < count; i++)
                _data.WriteByte(value);
            Touch();
        }

        /// <summary>
        /// Text ab offset; length -1 bis zum Ende
        /// </summary>
        public string GetString(int offset, int length)
        {
            byte[] data = Data;
            if (length < 0)
                length = data.Length - offset;
            return Encoding.UTF8.GetString(data, offset, length);
        }

        private void Touch()
        {
            // eindeutiger Zeitstempel auch bei schnellen Änderungen nacheinander
            DateTime now = DateTime.Now;
            LastUpdate = now > LastUpdate ? now : LastUpdate.AddTicks(1);
        }
    }
}
