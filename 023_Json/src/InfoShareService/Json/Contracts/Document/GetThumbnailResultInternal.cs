/*
 * Carries thumbnail data as a Stream in GetThumbnailResult, which is null until set.
 */
using System.IO;

namespace Com.Priterel.InfoShareService.Json
{
    public class GetThumbnailResultInternal
    {
         public  Stream GetThumbnailResult = default(Stream);
    }
}
