using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Obbenix.Core.Migration.Abstractions;
using PelvaTor.Features.Notifications;
using IxtaVik.Features.Notifications;

namespace PelvaTor.Features.Migration
{
    /// <summary>
    /// Protokoll der Sage-Migration im Assistenten (FormMigration): sammelt die Meldungen der Migration, zeigt sie im
    /// Gitter und den laufenden Schritt in der Fortschrittsanzeige und schreibt sie in die Protokolldatei. Die Meldungen
    /// kommen aus dem Hintergrund-Thread der Migration; angezeigt werden sie im UI-Thread. Ein Text der Form
    /// "#RRGGBB#Text" wird in dieser Farbe gezeigt.
    /// </summary>
    public class MigrationView : IView
    {
        private readonly Progressor _progressor;
        private readonly NotificationGrid _grid;
        private readonly CancellationToken _cancellationToken;
        private readonly List<Notification> _log = new List<Notification>();
        private readonly object _sync = new object();
        private bool _hasErrors;
        private bool _hasWarnings;

        public MigrationView(Progressor progressor, NotificationGrid grid, CancellationToken cancellationToken)
        {
            _progressor = progressor;
            _grid = grid;
            _cancellationToken = cancellationToken;
        }

        public bool HasErrors
        {
            get { lock (_sync) return _hasErrors; }
        }

        public bool HasWarnings
        {
            get { lock (_sync) return _hasWarnings; }
        }

        public void ShowInfo(string caption, string message, object infoObject = null)
        {
            var notification = Create(NotificationStatus.None, caption, message, infoObject);
            Add(notification);
            // der laufende Schritt in der Fortschrittsanzeige (nach dem Abbruch bleibt der letzte stehen)
            if (_progressor != null && !_cancellationToken.IsCancellationRequested)
                _progressor.CustomText = notification.Message;
        }

        public void ShowError(string caption, string message, Exception exception = null)
        {
            lock (_sync)
                _hasErrors = true;
            Add(Create(NotificationStatus.Error, caption, message, exception));
        }

        public void ShowWarning(string caption, string message)
        {
            lock (_sync)
                _hasWarnings = true;
            Add(Create(NotificationStatus.Warning, caption, message, null));
        }

        public void ClearLog()
        {
            lock (_sync)
            {
                _log.Clear();
                _hasErrors = false;
                _hasWarnings = false;
            }
            RunInGrid(() => _grid.ClearNotifications());
        }

        /// <summary>Schreibt alle Meldungen (Zeit, Art, Quelle, Text) in die Protokolldatei.</summary>
        public void SaveLog(string logPath)
        {
            if (string.IsNullOrEmpty(logPath))
                return;
            Notification[] notifications;
            lock (_sync)
                notifications = _log.ToArray();

            string dir = Path.GetDirectoryName(logPath);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            var sb = new StringBuilder();
            foreach (var n in notifications)
            {
                sb.Append(n.DateTime.ToString("yyyy-MM-dd HH:mm:ss")).Append('\t')
                  .Append(n.Status == NotificationStatus.Error ? "ERROR" : n.Status == NotificationStatus.Warning ? "WARNING" : "INFO").Append('\t')
                  .Append(n.Caption).Append('\t')
                  .Append(n.Message);
                if (n.InfoObject is Exception ex)
                    sb.Append(" (").Append(ex.Message).Append(')');
                sb.AppendLine();
            }
            File.WriteAllText(logPath, sb.ToString(), Encoding.UTF8);
        }

        #region Hilfen

        private static Notification Create(NotificationStatus status, string caption, string message, object infoObject)
        {
            var notification = new Notification { Status = status, Caption = caption, InfoObject = infoObject, Message = message };
            // "#RRGGBB#Text": Farbe der Meldung
            if (message != null && message.Length > 8 && message[0] == '#' && message[7] == '#')
            {
                notification.Color = message.Substring(0, 7);
                notification.Message = message.Substring(8);
            }
            return notification;
        }

        private void Add(Notification notification)
        {
            lock (_sync)
                _log.Add(notification);
            RunInGrid(() => _grid.AddNotifications(new[] { notification }));
        }

        /// <summary>Ändert das Gitter im UI-Thread (ein geschlossenes Fenster nicht mehr: dann nur im Protokoll).</summary>
        private void RunInGrid(System.Action action)
        {
            if (_grid == null || _grid.IsDisposed)
                return;
            if (!_grid.InvokeRequired)
                action();
            else if (_grid.IsHandleCreated)
                _grid.BeginInvoke(action);
        }

        #endregion
    }
}
