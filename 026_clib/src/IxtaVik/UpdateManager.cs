using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace IxtaVik
{
    /// <summary>
    /// Sucht und lädt das Setup einer Obbenix-Version über einen IFileProvider (FTP oder FenvaVik).
    /// Jede Version liegt in einem Ordner, dessen Name die Versionsnummer ist; darin das Setup unter dem Namen der Zieldatei.
    /// </summary>
    public class UpdateManager
    {
        private readonly IFileProvider _provider;
        private volatile bool _canceled;

        public UpdateManager(IFileProvider provider)
        {
            _provider = provider;
        }

        #region Versionen

        /// <summary>
        /// Die höchste Version auf dem Server; null, wenn keine da ist
        /// </summary>
        public Version GetLastVersion()
        {
            Version last = null;
            foreach (Version version in GetVersions())
                if (last == null || version > last)
                    last = version;
            return last;
        }

        /// <summary>
        /// Die angegebene Version, wenn der Server sie hat; sonst null
        /// </summary>
        public Version GetSpecificVersion(Version version)
        {
            if (version == null)
                return null;
            foreach (Version item in GetVersions())
                if (item == version)
                    return item;
            return null;
        }

        private Version[] GetVersions()
        {
            Connect();
            try
            {
                var result = new System.Collections.Generic.List<Version>();
                foreach (string folder in _provider.GetFolders())
                {
                    Version version;
                    if (Version.TryParse(folder, out version))
                        result.Add(version);
                }
                return result.ToArray();
            }
            finally
            {
                _provider.Disconnect();
            }
        }

        #endregion

        #region Laden

        /// <summary>
        /// Lädt das Setup der Version nach path; handler bekommt Dateiname und Fortschritt (Prozent, über owner im UI-Thread)
        /// </summary>
        public void SaveVersion(Version version, string path, Form owner, Action<string, int> handler)
        {
            if (version == null)
                throw new ArgumentNullException(nameof(version));

            _canceled = false;
            string fileName = Path.GetFileName(path);
            Connect();
            try
            {
                string remote = _provider.CombinePath(version.ToString(), fileName);
                string temp = path + ".download";
                if (File.Exists(temp))
                    File.Delete(temp);

                Exception error = null;
                var copy = new Thread(() =>
                {
                    try
                    {
                        _provider.CopyFile(remote, temp);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                });
                copy.IsBackground = true;
                copy.Start();
                while (!copy.Join(200))
                    Report(owner, handler, fileName, _provider.CopyStatus);

                if (error != null)
                    throw error;
                if (_canceled)
                {
                    TzUtils.DeleteFile(temp, false);
                    throw new OperationCanceledException();
                }

                if (File.Exists(path))
                    File.Delete(path);
                File.Move(temp, path);
                Report(owner, handler, fileName, 100);
            }
            finally
            {
                _provider.Disconnect();
            }
        }

        /// <summary>
        /// Bricht das laufende Laden ab
        /// </summary>
        public void Cancel()
        {
            _canceled = true;
            _provider.Cancel();
        }

        private void Connect()
        {
            string message;
            if (!_provider.Connect(out message))
                throw new Exception(string.IsNullOrEmpty(message) ? TzLocalization.CreateText(275906, "Exception: {0}", "Connect") : message);
        }

        private static void Report(Form owner, Action<string, int> handler, string fileName, int percent)
        {
            if (handler == null)
                return;
            if (owner != null && owner.IsHandleCreated && owner.InvokeRequired)
                owner.BeginInvoke(handler, fileName, percent);
            else
                handler(fileName, percent);
        }

        #endregion
    }
}
