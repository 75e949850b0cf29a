using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IxtaVik
{
	/// <summary>
	/// Arten von Rechnern im lokalen Netz (Windows-Suchdienst, SV_TYPE_*); -1 sind alle.
	/// </summary>
	[Flags]
	public enum ServerType
	{
		/// <summary>Rechner, auf denen ein Obbenix-Server (Dienst FenvaVik) laufen kann: Arbeitsstationen und Server.</summary>
		Obbenix = 0x00000001 | 0x00000002
	}

	/// <summary>
	/// Die Namen der Rechner einer Art im lokalen Netz (Windows: NetServerEnum). Ohne den Windows-Suchdienst (z. B.
	/// unter Mono) ist die Liste leer; die Serverauswahl prüft dann nur localhost und die eigenen Instanzen.
	/// </summary>
	public class LanItems : IEnumerable<string>
	{
		#region Win32

		const int MAX_PREFERRED_LENGTH = -1;
		const int NERR_Success = 0;
		const int ERROR_MORE_DATA = 234;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct SERVER_INFO_100
		{
			public int sv100_platform_id;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string sv100_name;
		}

		[DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
		static extern int NetServerEnum(string serverName, int level, out IntPtr bufPtr, int prefMaxLen,
			out int entriesRead, out int totalEntries, int servType, string domain, IntPtr resumeHandle);

		[DllImport("Netapi32.dll")]
		static extern int NetApiBufferFree(IntPtr buffer);

		#endregion

		readonly List<string> names = new List<string>();

		public LanItems(ServerType type)
		{
			IntPtr buffer = IntPtr.Zero;
			try
			{
				int read, total;
				int result = NetServerEnum(null, 100, out buffer, MAX_PREFERRED_LENGTH, out read, out total, (int)type, null, IntPtr.Zero);
				if ((result != NERR_Success && result != ERROR_MORE_DATA) || buffer == IntPtr.Zero)
					return;
				int size = Marshal.SizeOf(typeof(SERVER_INFO_100));
				for (int i = 0; i < read; i++)
				{
					SERVER_INFO_100 info = (SERVER_INFO_100)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(SERVER_INFO_100));
					if (!String.IsNullOrEmpty(info.sv100_name))
						names.Add(info.sv100_name);
				}
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				// kein Windows-Suchdienst
			}
			finally
			{
				if (buffer != IntPtr.Zero)
					NetApiBufferFree(buffer);
			}
		}

		public IEnumerator<string> GetEnumerator()
		{
			return names.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return names.GetEnumerator();
		}
	}
}
