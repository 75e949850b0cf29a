using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Obbenix.Tests.BizBus
{
	/// <summary>
	/// Eigener RabbitMQ-Broker (Debian rabbitmq-server) für die Tests: Knoten, epmd und AMQP auf freien Ports von
	/// 127.0.0.1, Daten in einem Temp-Ordner; Dispose beendet Broker und epmd.
	/// </summary>
	public sealed class RabbitBroker : IDisposable
	{
		const string Server = "/usr/lib/rabbitmq/bin/rabbitmq-server";
		readonly Process process;
		readonly string dir;
		readonly int epmdPort;

		public RabbitBroker()
		{
			Port = FreePort();
			epmdPort = FreePort();
			dir = Path.Combine(Path.GetTempPath(), "rabbit-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "enabled_plugins"), "[].");
			// der Gast darf sich über 127.0.0.1 anmelden; keine Plattenwarnung im Temp-Ordner
			File.WriteAllText(Path.Combine(dir, "rabbitmq.conf"), "loopback_users = none\ndisk_free_limit.absolute = 1MB\n");
			// RABBITMQ_ALLOW_INPUT: das Skript ersetzt sich durch erl (der Prozess ist der Broker); die Eingabe bleibt offen
			var psi = new ProcessStartInfo(Server) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
			psi.EnvironmentVariables["RABBITMQ_ALLOW_INPUT"] = "true";
			psi.EnvironmentVariables["RABBITMQ_NODE_IP_ADDRESS"] = "127.0.0.1";
			psi.EnvironmentVariables["RABBITMQ_NODE_PORT"] = Port.ToString();
			psi.EnvironmentVariables["RABBITMQ_DIST_PORT"] = FreePort().ToString();
			psi.EnvironmentVariables["RABBITMQ_NODENAME"] = "obbenix" + Port + "@localhost";
			psi.EnvironmentVariables["RABBITMQ_MNESIA_BASE"] = Path.Combine(dir, "mnesia");
			psi.EnvironmentVariables["RABBITMQ_LOG_BASE"] = Path.Combine(dir, "log");
			psi.EnvironmentVariables["RABBITMQ_ENABLED_PLUGINS_FILE"] = Path.Combine(dir, "enabled_plugins");
			psi.EnvironmentVariables["RABBITMQ_CONFIG_FILE"] = Path.Combine(dir, "rabbitmq");
			psi.EnvironmentVariables["HOME"] = dir;
			psi.EnvironmentVariables["ERL_EPMD_PORT"] = epmdPort.ToString();
			process = Process.Start(psi);
			process.OutputDataReceived += (s, e) => { };
			process.ErrorDataReceived += (s, e) => { };
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			// der Broker braucht einige Sekunden bis zum AMQP-Port
			for (int i = 0; i < 600; i++)
			{
				if (process.HasExited)
					break;
				try { using (var c = new TcpClient()) { c.Connect(IPAddress.Loopback, Port); return; } }
				catch (SocketException) { Thread.Sleep(100); }
			}
			Dispose();
			throw new InvalidOperationException("rabbitmq-server did not start (" + Server + ")");
		}

		public int Port { get; }

		static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public void Dispose()
		{
						if (!process.HasExited)
			{
				process.Kill();
				process.WaitForExit(10000);
			}
			process.Dispose();
			// epmd läuft als eigener Daemon auf dem Port dieses Brokers
			try
			{
				var psi = new ProcessStartInfo("epmd", "-kill") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
				psi.EnvironmentVariables["ERL_EPMD_PORT"] = epmdPort.ToString();
				using (var epmd = Process.Start(psi))
					epmd.WaitForExit(5000);
			}
			catch (Exception)
			{
			}
			try { Directory.Delete(dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
		}
	}
}
