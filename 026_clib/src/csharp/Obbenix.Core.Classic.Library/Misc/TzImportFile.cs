using System;

namespace TelbeNix
{
	public class TzImportFile
	{
		public string path; //can be single file path or 'path1|path2|path3' list of path
		public string client;
		public bool isOK;
		public string log;
		public bool isFiles
		{
			get
			{
				return this.path != null && this.path.Contains("|");
			}
		}

		public string[] GetFiles()
		{
			return (this.path == null ? string.Empty : this.path).Split('|');
		}
	}
}
