using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Therefore
{
    public class StringIndexData
    {
        public int FieldNo { get; set; }
        public string FieldName { get; set; }
        public string DataValue { get; set; }
    }

    public class IntIndexData
    {
        public int FieldNo { get; set; }
        public string FieldName { get; set; }
        public int? DataValue { get; set; }
    }

    public class MoneyIndexData
    {
        public int FieldNo { get; set; }
        public string FieldName { get; set; }
        public decimal? DataValue { get; set; }
    }

    public class LogicalIndexData
    {
        public int FieldNo { get; set; }
        public string FieldName { get; set; }
        public bool? DataValue { get; set; }
    }

    public class SingleKeywordData
    {
        public int FieldNo { get; set; }
        public string FieldName { get; set; }
        public string DataValue { get; set; }
    }

    /// <summary>
    /// Ein Indexwert; gesetzt ist genau eine der Datenarten
    /// </summary>
    public class IndexDataItem
    {
        public DateIndexData DateIndexData { get; set; }
        public DateTimeIndexData DateTimeIndexData { get; set; }
        public IntIndexData IntIndexData { get; set; }
        public LogicalIndexData LogicalIndexData { get; set; }
        public MoneyIndexData MoneyIndexData { get; set; }
        public SingleKeywordData SingleKeywordData { get; set; }
        public StringIndexData StringIndexData { get; set; }
    }

    /// <summary>
    /// Indexdaten eines Dokuments; LastChangeTime dient beim Ändern als Versionsprüfung
    /// </summary>
    public class IndexData
    {
        public List<IndexDataItem> IndexDataItems { get; set; } = new List<IndexDataItem>();
        public DateTime LastChangeTime { get; set; }
        public bool DoFillDependentFields { get; set; }
    }

    /// <summary>
    /// Eine Datei eines Dokuments beim Anlegen
    /// </summary>
    public class Stream
    {
        public string FileName { get; set; }
        [JsonConverter(typeof(ByteArrayConverter))]
        public byte[] FileData { get; set; }
    }

    public class StreamsInfo
    {
        public int StreamNo { get; set; }
        public string FileName { get; set; }
        public long FileSize { get; set; }
    }

    public class FileUploadSession
    {
        public string SessionId { get; set; }
        public string FileName { get; set; }
    }

    public class GetDocumentParams
    {
        public int DocNo { get; set; }
    }

    public class GetDocumentResponse
    {
        public int DocNo { get; set; }
        public int CategoryNo { get; set; }
        public IndexData IndexData { get; set; }
        public List<StreamsInfo> StreamsInfo { get; set; } = new List<StreamsInfo>();
    }

    public class GetDocumentStreamParams
    {
        public int DocNo { get; set; }
        public int StreamNo { get; set; }
    }

    public class GetDocumentStreamResponse
    {
        public string FileName { get; set; }
        public byte[] FileData { get; set; }
    }

    /// <summary>
    /// Neue Indexwerte eines bestehenden Dokuments
    /// </summary>
    public class UpdateDocumentParams
    {
        public UpdateDocumentParams(int docNo, Category category, IDictionary<string, string> metadata, IndexData currentIndexData)
        {
            DocNo = docNo;
            IndexData = new IndexData
            {
                IndexDataItems = ThereforeHelper.FillItems(category, metadata),
                LastChangeTime = currentIndexData?.LastChangeTime ?? DateTime.Now,
                DoFillDependentFields = true
            };
        }

        public int DocNo { get; set; }
        public IndexData IndexData { get; set; }
        public string CheckInComments { get; set; }
    }

    /// <summary>
    /// Indexwerte aus den Metadaten (Schlüssel: FieldID des Kategoriefelds)
    /// </summary>
    public static class ThereforeHelper
    {
        public static List<IndexDataItem> FillItems(Category category, IDictionary<string, string> metadata)
        {
            var items = new List<IndexDataItem>();
            foreach (var pair in metadata)
            {
                var field = category.CategoryFields.Find(f => string.Equals(f.FieldID, pair.Key, StringComparison.OrdinalIgnoreCase));
                if (field == null)
                {
                    throw new ArgumentException($"Field '{pair.Key}' not found in category '{category.Name}'");
                }

                items.Add(new IndexDataItem { StringIndexData = new StringIndexData { FieldNo = field.FieldNo, FieldName = field.FieldID, DataValue = pair.Value } });
            }

            return items;
        }
    }
}
