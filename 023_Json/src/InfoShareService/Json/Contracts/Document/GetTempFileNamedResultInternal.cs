/*
 * Carries a temp file as a Stream in GetTempFileNamedResult, which is initially null.
 */
using System.IO;

namespace Com.Priterel.InfoShareService.Json
{
    public class GetTempFileNamedResultInternal
    {
         public  Stream GetTempFileNamedResult = default(Stream);
    }
}
