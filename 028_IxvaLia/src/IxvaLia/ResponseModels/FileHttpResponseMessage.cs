using System.IO;
using System.Net.Http;

namespace IxvaLia.ResponseModels {
    /// <summary>
    /// Antwort mit einer Datei, die nach dem Senden gelöscht wird (temporäre Dateien von Downloads).
    /// </summary>
    public class FileHttpResponseMessage : HttpResponseMessage {
        private readonly string _filePath;
        private readonly bool _deleteFile;

        public FileHttpResponseMessage (string filePath, bool deleteFile) {
            _filePath = filePath;
            _deleteFile = deleteFile;
        }

        protected override void Dispose (bool disposing) {
            base.Dispose (disposing);
            if (disposing && _deleteFile && File.Exists (_filePath)) {
                try {
                    File.Delete (_filePath);
                } catch (IOException) {
                }
            }
        }
    }
}
