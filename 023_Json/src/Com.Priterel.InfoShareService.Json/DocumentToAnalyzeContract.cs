/*
 * Analysis job record: one id, a bool for each analysis step, thumbnail storage and size settings,
 * an entry date held as a string, and an int wait time whose name says seconds.
 */
namespace Com.Priterel.InfoShareService.Json
{
	using System;

	public class DocumentToAnalyzeContract
	{
	
		public String Id;
	
		public bool Fulltext;
	
		public bool FulltextProperties;
	
		public bool WriteFulltextToProperty;
	
		public bool Thumbnail;
	
		public bool PageCount;
	
		public bool SearchablePdf;
	
		public bool PdfA;
	
		public bool MailAttributes;
	
		public bool AutoSuggest;
	
		public String ThumbnailBlobStoreProviderId;
	
		public String ThumbnailBlobStoreId;
	
		public int ThumbnailSize;
	
		public String EntryDate;
	
		public int WaitTimeSeconds;
	}
}
