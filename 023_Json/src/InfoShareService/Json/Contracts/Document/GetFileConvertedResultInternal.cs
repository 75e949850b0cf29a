/*
 * Carries the converted file as a Stream rather than bytes; the Stream is null until set.
 */
using System.IO;

namespace Com.Priterel.InfoShareService.Json
{
    public class GetFileConvertedResultInternal
    {
         public  Stream GetFileConvertedResult = default(Stream);
    }
}
