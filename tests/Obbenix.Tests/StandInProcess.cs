using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Obbenix.Tests
{
	/// <summary>
	/// Startet ein Stand-in-Programm aus stubs/ (unter Mono mit mono) auf einem freien Port von 127.0.0.1, wartet auf seine
	/// Zeile "listening" und beendet es mit Dispose.
	/// </summary>
	public sealed class StandInProcess : IDisposable
	{
		private readonly Process _process;

		/// <param name="exe">Programm, relativ zum Stamm des Repositorys (z.B. stubs/Elo/bin/Debug/EloServer.exe)</param>
		/// <param name="arguments">Argumente nach --port</param>
		public StandInProcess(string exe, string arguments)
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
			exe = Path.Combine(root, exe);
			bool mono = Type.GetType("Mono.Runtime") != null;
			_process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, (mono ? $"\"{exe}\" " : "") + $"--port {Port} {arguments}")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			});
			string first = _process.StandardOutput.ReadLine();
			if (first == null || !first.Contains("listening"))
			{
				Dispose();
				throw new InvalidOperationException(Path.GetFileName(exe) + " did not start: " + first);
			}
			Task.Run(() => _process.StandardOutput.ReadToEnd());
			Task.Run(() => _process.StandardError.ReadToEnd());
		}

		public int Port { get; }

		public string Url => $"http://127.0.0.1:{Port}/";

		public void Dispose()
		{
			if (!_process.HasExited)
				_process.Kill();
			_process.Dispose();
		}
	}
}
