/*
 * Reads a query from a stream or writes a query to a stream.
 */
using System.IO;

namespace TelneZa
{
    public interface IQueryStreamer<TQuery>
    {
        void Read(TQuery query, Stream stream);
        void Write(TQuery query, Stream stream);
    }
}
