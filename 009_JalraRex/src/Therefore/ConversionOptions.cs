/*
 * Settings for converting a document: target format code, annotation and signature modes, and
 * certificate and timestamp server details.
 */
using Newtonsoft.Json;
namespace Therefore
{
    public class ConversionOptions
    {
        public int ConvertTo { get; set; }
        public int AnnotationMode { get; set; }
        public int SignatureMode { get; set; }
        public string CertificateName { get; set; }
        public string TimeStampServer { get; set; }
        public string TimeStampUser { get; set; }
        public string TimeStampPwd { get; set; }
        public string MultipageStreamName { get; set; }
    }
}
