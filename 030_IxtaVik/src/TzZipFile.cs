/*
 * Simple value holder for an entry's name, size and timestamp.
 */
using System.IO.Compression;
using System;

namespace IxtaVik
{
	public struct ZipEntryInfo
	{
		public string Name { get; set; }
		public long Size { get; set; }
		public DateTime DateTime { get; set; }
	}
}
