/*
 * Holds settings for one info store: bool feature switches that start false, blob store id lists,
 * thumbnail settings, and four *Enum values kept as strings rather than enums.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class InfoStoreConfigurationContract
    {
         public  string ProtectionDomainId = default(string);
         public  bool Fulltext = default(bool);
         public  bool FulltextWithProperties = default(bool);
         public  bool AutoSuggest = default(bool);
         public  bool IntegrityTestOnWrite = default(bool);
         public  bool IntegrityTestOnRead = default(bool);
         public  bool PageCount = default(bool);
         public  bool BuildThumbnails = default(bool);
         public  bool Encrypted = default(bool);
         public  string AccessLogEnum = default(string);
         /// <summary>
         /// BlobStoreIds and BlobStoreProviderIds are separate arrays, both null by default, and
         /// this type does not keep their lengths matched.
         /// </summary>
         public  string[] BlobStoreIds = default(string[]);
         public  string[] BlobStoreProviderIds = default(string[]);
         public  string ThumbnailBlobStoreId = default(string);
         public  string ThumbnailBlobStoreProviderId = default(string);
         /// <summary>
         /// ThumbnailSize is 0 by default, and its unit is not given here.
         /// </summary>
         public  int ThumbnailSize = default(int);
         public  string VersioningEnum = default(string);
         public  string FileCompressionEnum = default(string);
         public  string DBCompressionEnum = default(string);
    }
}
