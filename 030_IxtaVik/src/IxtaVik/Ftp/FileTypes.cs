using System;
using System.IO;
using System.Collections;

namespace IxtaVik.Ftp
{
	/// <summary>
	/// Class containing static methods for determining file-type
	/// </summary>
	public class FileTypes
	{
		private static Hashtable	ascii;
		
		static FileTypes()
		{
			ascii = new Hashtable();

			ascii.Add("ASC", "ASC");
			ascii.Add("C", "C");
			ascii.Add("CPP", "CPP");
			ascii.Add("CS", "CS");
			ascii.Add("CSV", "CSV");
			ascii.Add("H", "H");
			ascii.Add("HTM", "HTM");
			ascii.Add("HTML", "HTML");
			ascii.Add("INF", "INF");
			ascii.Add("INI", "INI");
			ascii.Add("JAVA", "JAVA");
			ascii.Add("KSH", "KSH");
			ascii.Add("LOG", "LOG");
			ascii.Add("PS", "PS");
			ascii.Add("SH", "SH");
			ascii.Add("SHTML", "SHTML");
			ascii.Add("TXT", "TXT");
			ascii.Add("UU", "UU");
			ascii.Add("UUE", "UUE");
			ascii.Add("XML", "XML");
			ascii.Add("XSL", "XSL");

			ascii = Hashtable.Synchronized(ascii);
		}

		/// <summary>
		/// Returns a sorted array of extensions for file-types that will
		/// always be transferred in ASCII.
		/// </summary>
		public static string[] Extensions()
		{
			string[]	extensions = new string[ascii.Count];

			ascii.Keys.CopyTo(extensions, 0);
			
			return extensions;
		}


		/// <summary>
		/// Determines if the mode to be used when transferring the specified
		/// file should be the ASCII mode.
		/// </summary>
		public static bool IsASCII(FileInfo file)
		{
			int	dotIndex = file.Name.LastIndexOf(".");

			if (dotIndex >= 0)
			{
				string	ext = file.Name.Substring(dotIndex + 1).ToUpper();

				if (ascii.Contains(ext)) return true;
			}

			return false;
		}


		/// <summary>
		/// Removes the extension from the list of extensions for file-types
		/// that will always be transferred in ASCII.
		/// </summary>
		public static void UnregisterExtension(string ext)
		{
			ext = ext.ToUpper();

			ascii.Remove(ext);
		}
       
		/// <summary>
		/// Adds the extension to the list of file-extensions for which the
		/// ASCII mode will always be used.
		/// </summary>
		public static void RegisterExtension(string ext)
		{
			ext = ext.ToUpper();
			
			ascii.Add(ext, ext);
		}
	}
}
