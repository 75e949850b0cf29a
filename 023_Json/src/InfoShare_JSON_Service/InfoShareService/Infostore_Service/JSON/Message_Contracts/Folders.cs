using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Com.Priterel.InfoShareService.Json
{
    /// <summary>
    /// Find folders contract.
    /// </summary>
    public class FindFoldersResultInternal 
	{	
    	public  FolderPathContract[] FindFoldersResult;	
    }

    /// <summary>
    /// Find remote folders contract.
    /// </summary>
    public class FindRemoteFoldersResultInternal 
	{	
    	public  String[] FindRemoteFoldersResult;	
    }
    /// <summary>
    /// Folder contract.
    /// </summary>
    public class FolderContract 
	{	
    	/// <summary>
	    /// ID of the folder.
	    /// </summary>
	    public String Id;	
    	/// <summary>
	    /// Name of the folder.
	    /// </summary>
	    public StringGlobalContract Name;	
    	/// <summary>
	    /// Complete path of the folder.
	    /// </summary>
	    public FolderPathContract Path;	
    	/// <summary>
	    /// Information about the column's formatting.
	    /// </summary>
	    public ColumnConfigurationContract ColumnConfiguration;	
    	/// <summary>
	    /// ID of the protection domain.
	    /// </summary>
	    public String ProtectionDomainId;	
    	/// <summary>
	    /// Properties of the folder.
	    /// </summary>
	    public PropertyContract[] Properties;	
    	/// <summary>
	    /// ID of the import template.
	    /// </summary>
	    public String ImportTemplateId;	
    	/// <summary>
	    /// Permitted access rights of the active user. Write rights if 'docUpdate' is required.
	    /// </summary>
	    public String[] AccessRightsEnum;	
    	/// <summary>
	    /// Subfolders of the folder.
	    /// </summary>
	    public SubFolderContract[] SubFolders;	
    	/// <summary>
	    /// Subfolders that are configured as a search folder.
	    /// </summary>
	    public SubFolderContract[] SearchFolders;	
    	/// <summary>
	    /// Documents of the folder.
	    /// </summary>
	    public DocumentSimpleContract[] Documents;	
    	/// <summary>
	    /// Processes of the folder.
	    /// </summary>
	    public ProcessSimpleContract[] Processes;	
    	/// <summary>
	    /// Information about the column's formatting depending on the active user.
	    /// </summary>
	    public ColumnConfigurationContract ColumnConfigurationResolved;	
    }
    
    /// <summary>
    /// Folder path contract.
    /// </summary>
    public class FolderPathContract 
	{	
    	/// <summary>
	    /// Complete folder path.
	    /// </summary>
	    public String Path;	
    	/// <summary>
	    /// Culture the folder localization was retrieved with.
	    /// </summary>
	    public String Culture;	
    	/// <summary>
	    /// ID of the folder.
	    /// </summary>
	    public String FolderSystemId;	
    	/// <summary>
	    /// Folder path for all available language versions.
	    /// </summary>
	    public StringGlobalContract PathGlobal;	
    }

    /// <summary>
    /// Folder search options contract.
    /// </summary>
    public class FolderSearchOptionContract 
	{	
    	/// <summary>
	    /// Search string to apply on the folder.
	    /// </summary>
	    public String SearchString;	
    	/// <summary>
	    /// Culture of the localization to search in.
	    /// </summary>
	    public String SearchLanguage;	
    	/// <summary>
	    /// Id of the folder to search in. If it is empty, the system and import root folder will be searched in.
	    /// </summary>
	    public String FolderToSearchIn;	
    	/// <summary>
	    /// Ignores the search profile of the folder.
	    /// </summary>
	    public Boolean IgnoreQueries;	
    	/// <summary>
	    /// Ignores the configured search fields of the folder.
	    /// </summary>
	    public Boolean IgnoreFolder;	
    }
}
