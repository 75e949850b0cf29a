using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Com.Priterel.InfoShareService.Json
{
	/// <summary>
    /// File transaction result contract.
    /// </summary>
    public class FileTransactionResultContract 
	{	
    	/// <summary>
	    /// Gets or sets the ID of the temporary file.
	    /// </summary>
	    public String FileId;	
    	/// <summary>
	    /// Gets or sets the document ID.
	    /// </summary>
	    public String DocumentId;	
    	/// <summary>
	    /// Gets or sets the version ID.
	    /// </summary>
	    public String VersionId;	
    	/// <summary>
	    /// Gets or sets the document data ID.
	    /// </summary>
	    public String DocumentDataId;	
    	/// <summary>
	    /// Gets or sets the rendition ID.
	    /// </summary>
	    public String RenditionId;	
    	/// <summary>
	    /// Gets or sets the attachment ID.
	    /// </summary>
	    public String AttachmentId;	
    	/// <summary>
	    /// Gets or sets the ID of the original zip file.
	    /// </summary>
	    public String ZipFileId;	
    }
}
