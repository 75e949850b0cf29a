using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IxtaVik
{
	/// <summary>
	/// Art der Rechner, die LanItems im lokalen Netz sucht (SV_TYPE_* von NetServerEnum)
	/// </summary>
	public enum ServerType
	{
		/// <summary>alle Arten (SV_TYPE_ALL)</summary>
		All = -1
	}

	/// <summary>
	/// Namen der Rechner im lokalen Netz, wie sie der Suchdienst von Windows kennt (NetServerEnum, Ebene 100).
	/// Ohne diesen Dienst (Mono unter Linux) bleibt die Liste leer; die Suche nach Servern prüft dann nur die
	/// übrigen Adressen.
	/// </summary>
	public class LanItems : IEnumerable<string>
	{
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct SERVER_INFO_100
		{
			public int sv100_platform_id;
			[MarshalAs(UnmanagedType.LPWStr)] public string sv100_name;
		}

		[DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
		static extern int NetServerEnum(string servername, int level, out IntPtr bufptr, int prefmaxlen,
			out int entriesread, out int totalentries, int servertype, string domain, IntPtr resume_handle);

		[DllImport("netapi32.dll")]
		static extern int NetApiBufferFree(IntPtr buffer);

		const int MAX_PREFERRED_LENGTH = -1;
		readonly List<string> items = new List<string>();

		public LanItems(ServerType type)
		{
			if (TzTypesSettings.IsLinux)
				return;

			IntPtr buffer = IntPtr.Zero;
			try
			{
				int read, total;
				if (NetServerEnum(null, 100, out buffer, MAX_PREFERRED_LENGTH, out read, out total, (int)type, null, IntPtr.Zero) != 0)
					return;
				int size = Marshal.SizeOf(typeof(SERVER_INFO_100));
				for (int i = 0; i < read; i++)
				{
					var info = (SERVER_INFO_100)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(SERVER_INFO_100));
					items.Add(info.sv100_name);
				}
			}
			catch (DllNotFoundException)
			{
				// kein Suchdienst: keine Rechner
			}
			catch (EntryPointNotFoundException)
			{
			}
			finally
			{
				if (buffer != IntPtr.Zero)
					NetApiBufferFree(buffer);
			}
		}

		public IEnumerator<string> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
