// Stand-in for edtFTPnet's FTPFile (the edtFTPnet core is not served): a file or directory entry,
// local or remote, with only the members that the 030 IxtaVik.Ftp files use.
using System;

namespace IxtaVik.Ftp
{
	public class FTPFile
	{
		public FTPFile(string path, long size, bool dir, DateTime lastModified)
		{
			Path = path;
			Size = size;
			Dir = dir;
			LastModified = lastModified;
		}

		/// <summary>Full path of the entry.</summary>
		public string Path { get; set; }

		/// <summary>Name of the entry (last part of the path).</summary>
		public string Name
		{
			get
			{
				string p = Path == null ? string.Empty : Path.TrimEnd('/', '\\');
				int i = p.LastIndexOfAny(new[] { '/', '\\' });
				return i < 0 ? p : p.Substring(i + 1);
			}
		}

		public long Size { get; set; }

		public bool Dir { get; set; }

		public DateTime LastModified { get; set; }

		/// <summary>Entries of a directory listed recursively.</summary>
		public FTPFile[] Children { get; set; }

		public override string ToString()
		{
			return Path;
		}
	}
}
