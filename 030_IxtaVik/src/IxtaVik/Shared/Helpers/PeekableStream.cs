using System;
using System.IO;

namespace IxtaVik.Shared.Helpers
{
    /// <summary>
    /// Strom, dessen erste Bytes gelesen werden können, ohne sie zu verbrauchen (Erkennung eines TLS-Handshakes
    /// vor der ersten Anfrage); danach liefert Read zuerst die gepufferten Bytes.
    /// </summary>
    public class PeekableStream : Stream
    {
        readonly Stream inner;
        readonly byte[] buffer;
        int bufferCount;
        int bufferPos;

        public PeekableStream(Stream inner, int peekSize)
        {
            this.inner = inner;
            buffer = new byte[peekSize];
        }

        /// <summary>
        /// Liest bis zu count Bytes vom Anfang des Stroms, ohne sie zu verbrauchen
        /// </summary>
        public int Peek(byte[] data, int offset, int count)
        {
            count = Math.Min(count, buffer.Length);
            while (bufferCount < count)
            {
                int n = inner.Read(buffer, bufferCount, count - bufferCount);
                if (n <= 0)
                    break;
                bufferCount += n;
            }
            int result = Math.Min(count, bufferCount - bufferPos);
            Array.Copy(buffer, bufferPos, data, offset, result);
            return result;
        }

        public override int Read(byte[] data, int offset, int count)
        {
            if (bufferPos < bufferCount)
            {
                int n = Math.Min(count, bufferCount - bufferPos);
                Array.Copy(buffer, bufferPos, data, offset, n);
                bufferPos += n;
                return n;
            }
            return inner.Read(data, offset, count);
        }

        public override void Write(byte[] data, int offset, int count)
        {
            inner.Write(data, offset, count);
        }

        public override void Flush()
        {
            inner.Flush();
        }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return inner.CanWrite; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override int ReadTimeout { get { return inner.ReadTimeout; } set { inner.ReadTimeout = value; } }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
