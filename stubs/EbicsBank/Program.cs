// Stand-in für den EBICS-Server einer Bank, die es hier nicht gibt. Lauscht auf http://127.0.0.1:PORT/ und
// beantwortet die Anfragen des EBICS-Clients (002) für H004 und H005 aus dem Datenordner:
//   subscribers.txt             bekannte Teilnehmer, je Zeile "PartnerID UserID"
//   bank/                       eigene Schlüssel (X002, E002), beim ersten Start erzeugt
//   subscribers/P_U/            Schlüssel des Teilnehmers aus INI (signature.xml) und HIA (authentication.xml, encryption.xml)
//   download/camt.053/*.xml     Dateien für Z53/C53, FDL mit FileFormat camt.053, BTD mit MsgName camt.053 (ebenso camt.054, pain.002);
//                               mit Zeitraum die Dateien, deren CreDtTm darin liegt, ohne Zeitraum die noch nicht quittierten
//   upload/P_U/                 empfangene, entschlüsselte und geprüfte Aufträge (z.B. pain.001)
// Aufruf: mono EbicsBank.exe --port 8443 --data <Ordner> [--host OBBENIXBANK] [--segment-size BYTES]
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace EbicsBank
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			int port = 8443, segmentSize = 1048576;
			string data = "ebicsbank-data", host = "OBBENIXBANK";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[i + 1]); break;
					case "--data": data = args[i + 1]; break;
					case "--host": host = args[i + 1]; break;
					case "--segment-size": segmentSize = int.Parse(args[i + 1]); break;
					default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
				}
			}

			var bank = new Bank(host, Path.GetFullPath(data), segmentSize);
			var listener = new HttpListener();
			listener.Prefixes.Add($"http://127.0.0.1:{port}/");
			listener.Start();
			Console.WriteLine($"EBICS bank {host} listening on http://127.0.0.1:{port}/ (data {Path.GetFullPath(data)})");
			Console.Out.Flush();

			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				ThreadPool.QueueUserWorkItem(_ => Handle(bank, context));
			}
		}

		private static void Handle(Bank bank, HttpListenerContext context)
		{
			try
			{
				string request;
				using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
					request = reader.ReadToEnd();
				string answer = bank.Process(request);
				byte[] body = new UTF8Encoding(false).GetBytes(answer);
				context.Response.ContentType = "text/xml; charset=UTF-8";
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex);
				context.Response.StatusCode = 500;
			}
			finally
			{
				context.Response.Close();
			}
		}
	}
}
