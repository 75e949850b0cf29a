/*
 * StringWriter that reports an encoding chosen by the caller, so XmlWriter and other readers of
 * TextWriter.Encoding see it instead of the base UTF-16.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using IxtaVik.E_VAT.Classes;

namespace IxtaVik.E_VAT.XML
{

    public sealed class StringWriterWithEncoding : System.IO.StringWriter
    {
        private readonly Encoding encoding;

        /// <summary>
        /// Leaves the field unset, so Encoding then returns null.
        /// </summary>
        public StringWriterWithEncoding() { }

        public StringWriterWithEncoding(Encoding encoding)
        {
            this.encoding = encoding;
        }

        public override Encoding Encoding
        {
            get { return encoding; }
        }
    }
}
