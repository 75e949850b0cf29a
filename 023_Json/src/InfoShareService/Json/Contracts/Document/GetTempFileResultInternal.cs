/*
 * Carries a temp file as a Stream in GetTempFileResult, which is initially null.
 */
using System.IO;

namespace Com.Priterel.InfoShareService.Json
{
    public class GetTempFileResultInternal
    {
         public  Stream GetTempFileResult = default(Stream);
    }
}
