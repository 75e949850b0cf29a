/*
 * Maps one file extension to a MIME type, with its own id.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class MimeTypeMappingEntryContract{
        public string Id;
        public string FileExtension;
        public string MimeType;
    }
}
