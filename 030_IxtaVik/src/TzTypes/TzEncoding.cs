/*
 * Wraps an EncodingInfo so it shows its display name via ToString and yields the matching Encoding
 * on demand.
 */
using System;
using System.Text;

namespace IxtaVik
{
    public class TzEncodingInfo
    {
        private readonly EncodingInfo info;

        public TzEncodingInfo(EncodingInfo info)
        {
            this.info = info;
        }

        public Int32 CodePage
        {
            get { return info.CodePage; }
        }

        public String Name
        {
            get { return info.Name; }
        }

        public String DisplayName
        {
            get { return info.DisplayName; }
        }

        public Encoding Value
        {
            // Resolved from the code page on every read; nothing is cached.
            get { return Encoding.GetEncoding(info.CodePage); }
        }

        public override string ToString()
        {
            return info.DisplayName;
        }

    }
}
