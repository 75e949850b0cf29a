/*
 * Turns the records of a PaymentData into text, either as one string or written straight to a
 * file. Subclasses supply generateRecord, which formats one record given its 1-based position.
 * Both paths stamp each record's CreationDate with a single time taken before the loop, so all
 * records of one run share a creation date.
 */
using System;
using System.IO;
using System.Collections;


namespace IxtaVik.Impl
{
    internal abstract class AbstractDTALSVGenerator : PaymentDataGenerator
    {
        /// <summary>
        /// Replaced on each call to generate and closed at the end of that call.
        /// </summary>
        private FileStream outStream;
        public abstract string generateRecord(PaymentRecord record, int index);

        public void generateString(PaymentData data, out string paymentString)
        {
            IList records = data.Records;
            // Taken once before the loop, so every record gets the same creation date.
            DateTime currentDate = DateTime.Now;
            paymentString = String.Empty;
            for (int i = 0; i < records.Count; i++)
            {
                PaymentRecord record = (PaymentRecord)(records[i]);
                record.CreationDate = new NullableDateTime(currentDate);
                string s = generateRecord(record, i + 1);
                // Records are joined in list order with nothing in between, so any separator has
                // to come from generateRecord.
                paymentString += s;
            }
        }
        public void generate(PaymentData data, string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            outStream = new FileStream(fileInfo.FullName, FileMode.Create);
            DateTime currentDate = DateTime.Now;
            IList records = data.Records;
            for (int i = 0; i < records.Count; i++)
            {
                PaymentRecord record = (PaymentRecord)(records[i]);
                record.CreationDate = new NullableDateTime(currentDate);
                string s = generateRecord(record, i + 1);
                writeString(s, outStream);
            }
            outStream.Flush();
            outStream.Close();
        }

        // Writes a string to a FileStream object.
        private void writeString(string s, FileStream stream)
        {
            // Each char becomes one byte holding its low 8 bits. For example, 'A' (65) is written
            // as the byte 65, one byte per character.
            char[] chars = s.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                stream.WriteByte((byte)chars[i]);
        }
    }
}
