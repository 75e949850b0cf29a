/*
 * Collects the inputs for creating one document: the category number, index items built by
 * ThereforeHelper.FillItems from the metadata, the current local time, both flags set to true, and
 * the file as the only stream. Properties the constructor does not set keep their default values.
 */
using System.IO;
using System.Collections.Generic;
using System;

namespace Therefore
{
    public class CreateDocumentParams
    {
        public int CategoryNo { get; set; }
        public List<IndexDataItem> IndexDataItems { get; set; }
        public List<Stream> Streams { get; set; }
        public string CheckInComments { get; set; }
        public int? WithAutoAppendMode { get; set; }
        public int? AutoAppendIdxMerge { get; set; }
        public bool DoFillDependentFields { get; set; }
        public ConversionOptions ConversionOptions { get; set; }
        public DateTime LastChangeTime { get; set; }
        public bool DontResetCategoryDefaults { get; set; }
        public List<FileUploadSession> FileUploadSessions { get; set; }

        public CreateDocumentParams(Category category, string filePath, IDictionary<string, string> metadata)
        {
            CategoryNo = category.ID;
            LastChangeTime = DateTime.Now;
            DoFillDependentFields = true;
            DontResetCategoryDefaults = true;
            IndexDataItems = ThereforeHelper.FillItems(category, metadata);
            Streams = new List<Stream>();
            // File.ReadAllBytes loads the whole file into memory at once and throws when it is
            // missing. Only the file's name, not its folder, is stored on the stream.
            var stream = new Stream { FileData = File.ReadAllBytes(filePath), FileName = Path.GetFileName(filePath)};
            Streams.Add(stream);
        }
    }
}
