/*
 * Reports UTF-8 as its encoding, so XML written through it declares utf-8.
 */
using System.IO;
using System.Text;

namespace IxtaVik
{
    public sealed class Utf8StringWriter : StringWriter
    {
        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }
    }
}
