using System;
using System.Data;
using System.Windows.Forms;

namespace IxtaVik
{
    /// <summary>
    /// Handler für das Ergebnis einer Anfrage
    /// </summary>
    public delegate void QueryEventHandler(TzQuery query);

    /// <summary>
    /// Handler für eine Anfrage, die ein Manager verarbeitet hat
    /// </summary>
    public delegate void ManagerQueryEventHandler(IQueryManager manager, TzQuery query);

    /// <summary>
    /// Anfrage an den Server (und seine Antwort): Befehl, Kennung, Ergebnis, DataSet und Anhänge.
    /// Auf der Leitung: Kopf von 32 Byte (Grösse, Kennung, Befehl, Ergebnis, Typ, Anhänge, Flags, Version, Prüfsumme),
    /// danach das DataSet als XML oder BinaryFormatter, wahlweise gezippt.
    /// </summary>
    public partial class TzQuery : ICloneable, IDisposable
    {
        #region Statische Einstellungen

        /// <summary>
        /// Vorgabe für die Kompression neuer Anfragen
        /// </summary>
        public static bool WithCompression = true;

        /// <summary>
        /// Leere Anfrage, mit der offene Anfragen abgebrochen werden
        /// </summary>
        public static TzQuery EmptyQuery
        {
            get { return new TzQuery(TzCommand.CMD_ERROR) { Result = TzCommandError.ABORT, DS = null }; }
        }

        #endregion

        #region Felder

        TzQueryAttachments attachments = new TzQueryAttachments();

        /// <summary>
        /// Befehl
        /// </summary>
        public TzCommand Cmd { get; set; }

        /// <summary>
        /// Kennung der Anfrage (Antwort trägt dieselbe)
        /// </summary>
        public Guid CmdGUID { get; set; }

        /// <summary>
        /// Art der Anfrage (Daten, Abbruch, System)
        /// </summary>
        public TzQueryType QueryType { get; set; }

        /// <summary>
        /// Ergebnis des Servers
        /// </summary>
        public TzCommandError Result { get; set; }

        /// <summary>
        /// Daten der Anfrage / Antwort
        /// </summary>
        public DataSet DS { get; set; }

        /// <summary>
        /// Absender (Formular, Manager), dem die Antwort gehört
        /// </summary>
        public object Sender { get; set; }

        /// <summary>
        /// Fenster, über dem ShowMessage den Fehler der Anfrage zeigt (null: ohne Besitzer)
        /// </summary>
        public IWin32Window Owner { get; set; }

        /// <summary>
        /// Anhänge (Dateien), die mit der Anfrage gehen
        /// </summary>
        public TzQueryAttachments Attachments
        {
            get { return attachments; }
        }

        /// <summary>
        /// DataSet nach der Verarbeitung freigeben
        /// </summary>
        public bool AutoDisposingDS { get; set; } = true;

        /// <summary>
        /// Anfrage wird nach einem Fehler wiederholt
        /// </summary>
        public bool RetryOnError { get; set; }

        /// <summary>
        /// Fehler, die der Server bei der Wiederholung dieser Anfrage hinnehmen soll (der Benutzer hat sie bestätigt,
        /// 015 TzCOAElementEditor.SaveClick); sie gehen als Tabelle AllowError (Spalte error) mit.
        /// </summary>
        public void AllowError(System.Collections.Generic.IEnumerable<TzCommandError> errors)
        {
            if (DS == null)
                DS = new DataSet("DS");
            DataTable table = DS.Tables["AllowError"];
            if (table == null)
            {
                table = DS.Tables.Add("AllowError");
                table.Columns.Add("error", typeof(int));
            }
            foreach (TzCommandError error in errors)
                table.Rows.Add((int)error);
        }

        /// <summary>
        /// Daten im Speicher halten (sonst über eine temporäre Datei)
        /// </summary>
        public bool UseMemory { get; set; } = true;

        /// <summary>
        /// Daten gezippt senden
        /// </summary>
        public bool UseCompression { get; set; } = WithCompression;

        /// <summary>
        /// Anfrage ist freigegeben
        /// </summary>
        public bool IsDisposed { get; private set; }

        bool empty;

        /// <summary>
        /// true, wenn die Anfrage keine Daten trägt (es wird nur der Kopf gesendet).
        /// Das DataSet bleibt bestehen, damit der Aufrufer danach wieder Tabellen anlegen kann.
        /// </summary>
        public bool Empty
        {
            get { return empty || DS == null; }
            set
            {
                empty = value;
                if (!value && DS == null) DS = new DataSet("DS");
            }
        }

        #endregion

        #region Konstruktoren

        public TzQuery() : this(null, TzCommand.CMD_ERROR)
        {
        }

        public TzQuery(TzCommand cmd) : this(null, cmd)
        {
        }

        public TzQuery(object sender, TzCommand cmd)
        {
            Sender = sender;
            Cmd = cmd;
            CmdGUID = Guid.NewGuid();
            QueryType = TzQueryType.Data;
            Result = TzCommandError.NONE;
            DS = new DataSet("DS");
        }

        /// <summary>
        /// Anfrage eines Fensters (015 TzFormReminder): owner ist das Fenster, über dem ShowMessage den Fehler zeigt
        /// </summary>
        public TzQuery(object sender, IWin32Window owner, TzCommand cmd) : this(sender, cmd)
        {
            Owner = owner;
        }

        /// <summary>
        /// Kopie einer Anfrage (Kopf und Daten)
        /// </summary>
        public TzQuery(TzQuery query)
        {
            Copy(query, true, true);
            // dieselbe Sperre wie die Vorgängerin: wer die alte Anfrage sperrt, sperrt auch die neue
            if (query != null) SyncRoot = query.SyncRoot;
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Übernimmt Kopf und/oder Daten einer anderen Anfrage; das Ergebnis wird immer übernommen
        /// </summary>
        /// <param name="query">Quelle</param>
        /// <param name="withHeader">Befehl, Kennung, Typ, Absender und Flags übernehmen</param>
        /// <param name="withData">DataSet (als Kopie) und Anhänge übernehmen</param>
        public void Copy(TzQuery query, bool withHeader, bool withData)
        {
            if (query == null) return;
            if (withHeader)
            {
                Cmd = query.Cmd;
                CmdGUID = query.CmdGUID;
                QueryType = query.QueryType;
                Sender = query.Sender;
                Owner = query.Owner;
                UseMemory = query.UseMemory;
                UseCompression = query.UseCompression;
                RetryOnError = query.RetryOnError;
                UseXML = query.UseXML;
                toChild = query.toChild;
            }
            if (withData)
            {
                DS = query.DS == null ? null : query.DS.Copy();
                empty = query.empty;
                attachments = new TzQueryAttachments();
                // eine Anlage, deren Datei der Empfänger schon weggenommen hat (024 PrintReport verschiebt sie an ihr Ziel),
                // gehört nicht mehr zur Anfrage
                foreach (TzQueryAttachment a in query.Attachments)
                    if (System.IO.File.Exists(a.filePath)) attachments.Add(a);
            }
            Result = query.Result;
        }

        /// <summary>
        /// Kopie mit derselben Kennung
        /// </summary>
        public object Clone()
        {
            return new TzQuery(this);
        }

        /// <summary>
        /// Bricht die Anfrage ab
        /// </summary>
        public void Cancel()
        {
            Result = TzCommandError.ABORT;
        }

        /// <summary>
        /// Fehlertext: Tabelle ErrorMessage der Antwort, sonst der Fehlercode
        /// </summary>
        public string GetErrorMessage()
        {
            if (DS != null && DS.Tables.Contains("ErrorMessage") && DS.Tables["ErrorMessage"].Rows.Count > 0)
                return DS.Tables["ErrorMessage"].Rows[0]["message"].ToString();
            return Result.ToString();
        }

        /// <summary>
        /// Meldet den Fehler der Antwort (im Protokoll und, wenn eine Oberfläche läuft, als Meldung)
        /// </summary>
        public void ShowMessage()
        {
            if (Owner != null)
            {
                ShowMessage(Owner);
                return;
            }
            string msg = String.Format("{0}: {1}", Cmd, GetErrorMessage());
            TzTypesSettings.LogMessage("TzQuery", msg);
            if (Application.MessageLoop)
                MessageBox.Show(msg, TzTypesSettings.SetupKind, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Zeigt den Fehler der Antwort (Titel, Meldung, Beschreibung aus GetErrorMessage) über dem Fenster owner
        /// </summary>
        public void ShowMessage(IWin32Window owner)
        {
            string caption, message, description;
            GetErrorMessage(out caption, out message, out description);
            TzTypesSettings.LogMessage("TzQuery", String.Format("{0}: {1}", Cmd, message));
            if (!String.IsNullOrEmpty(description) && description != message)
                message += Environment.NewLine + description;
            MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Gibt DataSet und entfernbare Anhänge frei
        /// </summary>
        public void Dispose()
        {
            // unter der Sperre der Anfrage: der Leser kopiert die gelesene Anfrage für die nächste Antwort (024
            // TzBaseClientManager.ResetData), während der Handler sie nach der Verarbeitung freigibt
            lock (SyncRoot)
            {
                // eine Anfrage in der Warteschlange (CallbackData: AutoDisposingDS = false) behält ihre Daten, bis sie gesendet ist
                if (DS != null && AutoDisposingDS)
                {
                    DS.Dispose();
                    DS = null;
                }
                foreach (TzQueryAttachment a in attachments)
                {
                    if (a.removable) a.Remove();
                }
                attachments.Clear();
                IsDisposed = true;
            }
        }

        #endregion
    }
}
