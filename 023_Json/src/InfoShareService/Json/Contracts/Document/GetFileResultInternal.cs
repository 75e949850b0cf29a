/*
 * Carries file content as a Stream in GetFileResult, which is null until set.
 */
using System.IO;

namespace Com.Priterel.InfoShareService.Json
{
    public class GetFileResultInternal
    {
         public  Stream GetFileResult = default(Stream);
    }
}
