using System.IO;

namespace IxtaVik.Archive.Zip {
	// Die Zip-Klassen, die IxtaVik.Archive aus SharpZipLib übernommen hatte, reichen an das Paket SharpZipLib 1.4.2 weiter.

	public class ZipEntry : ICSharpCode.SharpZipLib.Zip.ZipEntry {
		public ZipEntry(string name) : base(name) {
		}

		public ZipEntry(ICSharpCode.SharpZipLib.Zip.ZipEntry entry) : base(entry) {
		}
	}

	public class ZipInputStream : ICSharpCode.SharpZipLib.Zip.ZipInputStream {
		public ZipInputStream(Stream baseInputStream) : base(baseInputStream) {
		}

		public new ZipEntry GetNextEntry() {
			ICSharpCode.SharpZipLib.Zip.ZipEntry entry = base.GetNextEntry();
			return entry == null ? null : new ZipEntry(entry);
		}
	}

	public class ZipOutputStream : ICSharpCode.SharpZipLib.Zip.ZipOutputStream {
		public ZipOutputStream(Stream baseOutputStream) : base(baseOutputStream) {
		}
	}
}
