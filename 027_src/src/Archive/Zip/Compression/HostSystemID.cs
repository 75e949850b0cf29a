namespace SelviRel.Archive.Zip
{
	/// <summary>
	/// Identifies the host system for an archive entry.
	/// </summary>
	/// <remarks>
	/// This identifies the attributes and Operating system that are coded for an entry.
	/// Not all of these are currently handled but are listed for reference
	/// Not all values listed here are valid.
	/// </remarks>
	public enum HostSystemID
	{
		/// <summary>
		/// Microsoft Disk Operating System 
		/// </summary>
		Msdos = 0,

		/// <summary>
		/// Amiga
		/// </summary>
		Amiga = 1,

		/// <summary>
		/// Open VMS
		/// </summary>
		OpenVms = 2,

		/// <summary>
		/// Unix
		/// </summary>
		Unix = 3,

		/// <summary>
		/// VM/CMS
		/// </summary>
		VMCms = 4,

		/// <summary>
		/// Atari ST
		/// </summary>
		AtariST = 5,

		/// <summary>
		/// OS2 
		/// </summary>
		OS2 = 6,

		/// <summary>
		/// Macintosh 
		/// </summary>
		Macintosh = 7,

		/// <summary>
		/// ZSystem 
		/// </summary>
		ZSystem = 8,

		/// <summary>
		/// CPM
		/// </summary>
		Cpm = 9,

		/// <summary>
		/// Windows NT
		/// </summary>
		WindowsNT = 10,

		/// <summary>
		/// MVS 
		/// </summary>
		MVS = 11,

		/// <summary>
		/// VSE
		/// </summary>
		Vse = 12,

		/// <summary>
		/// Acorn Risc 
		/// </summary>
		AcornRisc = 13,

		/// <summary>
		/// VFAT 
		/// </summary>
		Vfat = 14,

		/// <summary>
		/// Alternate MVS
		/// </summary>
		AlternateMvs = 15,

		/// <summary>
		/// BeOS 
		/// </summary>
		BeOS = 16,

		/// <summary>
		/// Tandem 
		/// </summary>
		Tandem = 17,

		/// <summary>
		/// OS400
		/// </summary>
		OS400 = 18,

		/// <summary>
		/// OSX 
		/// </summary>
		OSX = 19,

		/// <summary>
		/// WinZip AES
		/// </summary>
		WinZipAES = 99
	}
}
