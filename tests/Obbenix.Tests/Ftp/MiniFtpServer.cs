using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Obbenix.Tests.Ftp
{
    /// <summary>
    /// Tiny FTP server on 127.0.0.1 for the tests: serves a folder and speaks only the commands FluentFTP sends
    /// (USER/PASS/FEAT/PWD/CWD/TYPE/PASV/MLSD/MLST/STOR/RETR/SIZE/MDTM/MKD/RMD/DELE/NOOP/QUIT), one client at a time.
    /// </summary>
    internal sealed class MiniFtpServer : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly string root;
        private readonly Thread thread;
        private volatile bool stopping;

        public MiniFtpServer(string root)
        {
            this.root = root;
            listener.Start();
            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
        }

        public int Port => ((IPEndPoint) listener.LocalEndpoint).Port;

        private void Run()
        {
            while (!stopping)
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        Serve(client);
                    }
                }
                catch (Exception) when (stopping) { }
                catch (IOException) { }
                catch (SocketException) { }
            }
        }

        private string Local(string cwd, string path)
        {
            string full = string.IsNullOrEmpty(path) ? cwd : path.StartsWith("/") ? path : cwd.TrimEnd('/') + "/" + path;
            var parts = new System.Collections.Generic.List<string>();
            foreach (string p in full.Split('/'))
            {
                if (p == "..") { if (parts.Count > 0) parts.RemoveAt(parts.Count - 1); }
                else if (p.Length > 0 && p != ".") parts.Add(p);
            }
            return "/" + string.Join("/", parts);
        }

        private string Disk(string virt) => Path.Combine(root, virt.TrimStart('/'));

        private static string Facts(FileSystemInfo info)
        {
            bool dir = info is DirectoryInfo;
            return "type=" + (dir ? "dir" : "file") + ";size=" + (dir ? 0 : ((FileInfo) info).Length)
                + ";modify=" + info.LastWriteTimeUtc.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + "; " + info.Name;
        }

        private void Serve(TcpClient client)
        {
            var stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.ASCII);
            var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
            string cwd = "/";
            TcpListener pasv = null;
            writer.WriteLine("220 MiniFtp");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int sp = line.IndexOf(' ');
                string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToUpperInvariant();
                string arg = sp < 0 ? "" : line.Substring(sp + 1);
                string path = Local(cwd, arg);
                switch (cmd)
                {
                    case "USER": writer.WriteLine("331 Password required"); break;
                    case "PASS": writer.WriteLine(arg == "secret" ? "230 Logged in" : "530 Login incorrect"); break;
                    case "FEAT": writer.WriteLine("211-Features:\r\n MLST type*;size*;modify*;\r\n SIZE\r\n MDTM\r\n211 End"); break;
                    case "PWD": writer.WriteLine("257 \"" + cwd + "\""); break;
                    case "CWD":
                        if (Directory.Exists(Disk(path))) { cwd = path; writer.WriteLine("250 OK"); }
                        else writer.WriteLine("550 No such directory");
                        break;
                    case "TYPE": case "NOOP": writer.WriteLine("200 OK"); break;
                    case "PASV":
                        pasv = new TcpListener(IPAddress.Loopback, 0);
                        pasv.Start();
                        int p = ((IPEndPoint) pasv.LocalEndpoint).Port;
                        writer.WriteLine("227 Entering Passive Mode (127,0,0,1," + (p / 256) + "," + (p % 256) + ")");
                        break;
                    case "MLSD":
                    case "RETR":
                    case "STOR":
                        if (pasv == null) { writer.WriteLine("425 Use PASV first"); break; }
                        if (cmd == "RETR" && !File.Exists(Disk(path))) { writer.WriteLine("550 No such file"); break; }
                        if (cmd == "MLSD" && !Directory.Exists(Disk(path))) { writer.WriteLine("550 No such directory"); break; }
                        writer.WriteLine("150 Opening data connection");
                        using (TcpClient data = pasv.AcceptTcpClient())
                        using (NetworkStream ds = data.GetStream())
                        {
                            if (cmd == "MLSD")
                            {
                                var dir = new DirectoryInfo(Disk(path));
                                byte[] list = Encoding.ASCII.GetBytes(string.Concat(dir.GetFileSystemInfos().Select(i => Facts(i) + "\r\n")));
                                ds.Write(list, 0, list.Length);
                            }
                            else if (cmd == "RETR")
                                using (var fs = File.OpenRead(Disk(path))) fs.CopyTo(ds);
                            else
                                using (var fs = File.Create(Disk(path))) ds.CopyTo(fs);
                        }
                        pasv.Stop();
                        pasv = null;
                        writer.WriteLine("226 Transfer complete");
                        break;
                    case "MLST":
                        FileSystemInfo fi = Directory.Exists(Disk(path)) ? (FileSystemInfo) new DirectoryInfo(Disk(path)) : new FileInfo(Disk(path));
                        if (!fi.Exists) writer.WriteLine("550 Not found");
                        else writer.WriteLine("250-Listing\r\n " + Facts(fi) + "\r\n250 End");
                        break;
                    case "SIZE":
                        if (File.Exists(Disk(path))) writer.WriteLine("213 " + new FileInfo(Disk(path)).Length);
                        else writer.WriteLine("550 No such file");
                        break;
                    case "MDTM":
                        if (File.Exists(Disk(path))) writer.WriteLine("213 " + File.GetLastWriteTimeUtc(Disk(path)).ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
                        else writer.WriteLine("550 No such file");
                        break;
                    case "MKD": Directory.CreateDirectory(Disk(path)); writer.WriteLine("257 \"" + path + "\" created"); break;
                    case "RMD": Directory.Delete(Disk(path)); writer.WriteLine("250 Removed"); break;
                    case "DELE":
                        if (File.Exists(Disk(path))) { File.Delete(Disk(path)); writer.WriteLine("250 Deleted"); }
                        else writer.WriteLine("550 No such file");
                        break;
                    case "QUIT": writer.WriteLine("221 Bye"); return;
                    default: writer.WriteLine("502 Not implemented"); break;
                }
            }
        }

        public void Dispose()
        {
            stopping = true;
            listener.Stop();
            thread.Join(2000);
        }
    }
}
