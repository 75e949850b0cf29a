/*
 * Connects to a bank through a manager built from stored connection settings. It uploads payment
 * order XML and downloads bank files, splitting them into single XML documents and parsing each
 * one into a document manager. Init, run by the constructor or called later, creates and connects
 * the manager that sending and fetching both use, and Dispose releases it. Static helpers load,
 * save and delete connection settings through server queries: they decrypt the private part on
 * load, encrypt it on save, and may ask the user to renew EBICS certificates that are near expiry.
 * Each LogMessage overload writes only when file logging is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALVILIX;
using LanviRa.BCLogger;
using LanviRa;
using IxtaVik;
using System.Windows.Forms;
using System.Data;
using PelvaTor;
using PelvaTor.Encryption;
using IxtaVik.Encryption;
using System.Threading.Tasks;
using System.Threading;
using LanviRa.EBICS;
using LanviRa.EBICS.Keys;
using DradeRia.PaymentOrder;
using IxtaVik.Telemetry;

namespace SelviRel
{
  public class BankCommunicator : IDisposable
  {
    /// <summary>
    /// Created and connected by Init and released by Dispose; it stays null until Init gets past
    /// the null checks.
    /// </summary>
    private IBCManager _manager;

    private BankConnectionSettings _settings;
    private IObbenixTelemetryClient _telemetryClient;
    private TzClientManager _clientManager;

    /// <summary>
    /// With autoInit left true, a failed Init throws from the constructor. Pass false to build the
    /// object first and then call Init(false), which reports failure as a return value instead.
    /// </summary>
    public BankCommunicator(BankConnectionSettings settings, TzClientManager clientManager, IObbenixTelemetryClient telemetryClient, bool autoInit = true)
    {
      _settings = settings;
      _telemetryClient = telemetryClient;
      _clientManager = clientManager;

      if (autoInit)
        Init();
    }

    /// <summary>
    /// Checks run in order: settings present, manager created, connection succeeded. The first
    /// failure logs a message and then either throws a localized exception or returns false,
    /// depending on throwExceptions.
    /// </summary>
    public bool Init(bool throwExceptions = true)
    {
      if (_settings == null)
      {
        string msg = "Empty bank account settings. Please setup your bank account";
        LogMessage("BankCommunicator.Constructor", msg);
        if (throwExceptions) { throw new Exception(TzLocalization.CreateText(510178, msg)); }
        return false;
      }

      _manager = GetManagerFromSettings(_settings.PrivateSettings);

      if (_manager == null)
      {
        string msg = "Bank Communicator Manager is null";
        LogMessage("BankCommunicator.Constructor", msg);
        if (throwExceptions) { throw new Exception(TzLocalization.CreateText(510179, msg)); }
        return false;
      }

      var connectResult = _manager.Connect(_settings.PrivateSettings, _settings.PublicSettings);

      // Telemetry is recorded before the result is checked, so failed connection attempts are
      // tracked as well as successful ones.
      _telemetryClient.TrackBankConnection(_clientManager.ClientName, _settings.PrivateSettings.Information, connectResult.CommandOK);

      if (!connectResult.CommandOK)
      {
        string msg = "Connection failed";
        LogMessage("BankCommunicator.Constructor", msg);
        if (throwExceptions) { throw new Exception(TzLocalization.CreateText(510180, msg)); }
        return false;
      }
      return true;
    }

    /// <summary>
    /// Nulling the field after disposing makes a second Dispose call do nothing.
    /// </summary>
    public void Dispose()
    {
      if (_manager != null)
      {
        _manager.Dispose();
        _manager = null;
      }
    }

    /// <summary>
    /// This method is not async, so an empty order throws straight to the caller instead of being
    /// stored in the returned task.
    /// </summary>
    public Task<IBCResponse> SendOrderAsync(string order, string orderID)
    {
      if (string.IsNullOrWhiteSpace(order))
      {
        string msg = "Can't send empty order";
        LogMessage("BankCommunicator.SendOrder", msg);
        throw new Exception(TzLocalization.CreateText(510182, msg));
      }

      LogMessage("Try to upload files to " + _settings.Name);

      var request = new BCRequest();

      // The order is sent as one file whose ID is orderID and whose name is orderID plus ".xml",
      // so the order "A1" becomes the file "A1.xml".
      request.RequestContent.Add(new BCContentFile()
      {
        ID = orderID,
        Name = orderID + ".xml",
        Content = order
      });

      LogMessage("Send payment order of type pain001, orderID is {0}", orderID);
      LogMessage("Order Content:\n{0}", order);

      return _manager.SendFilesRequestAsync(request);
    }

    public async Task<List<DocumentManager>> GetDocumentManagersAsync(DateTime? dateFrom, DateTime? dateUntil, List<Type> managers)
    {
      LogMessage("Download files from " + _settings.Name);

      LogMessage("Create document request for dates {0} - {1}", dateFrom, dateUntil);
      List<DocumentManager> docManagers = new List<DocumentManager>();
      // A null type list returns an empty list without contacting the bank.
      if (managers == null)
      {
        LogMessage("Empty request");
        return docManagers;
      }

      try
      {
        var request = new BCRequest();
        request.DateFrom = dateFrom;
        request.DateUntil = dateUntil;
        request.Managers = managers;

        var response = await _manager.GetFilesRequestAsync(request);
        // One downloaded file can hold several XML documents, so each file is split first and
        // every part is parsed on its own.
        foreach (var file in response.ResponseContent)
        {
          LogMessage("Document retreived:\n{0}", file.Content);

          LogMessage("Split documents");
          var splittedContent = XmlSplitterHelper.SplitXml(file.Content);

          LogMessage(string.Format("{0} xml document(s) found", splittedContent.Length));

          foreach (string doc in splittedContent)
          {
            LogMessage(string.Format("Parse document {0}", doc));
            DocumentManager docManager = XmlDocumentManager.CreateDocumentManager(doc);
            // A part that CreateDocumentManager cannot map to a known format returns null and is
            // skipped, so the result may be shorter than the number of parts.
            if (docManager == null)
            {
              LogMessage("Unknown format. File skipped");
              continue;
            }
            docManagers.Add(docManager);
          }
        }
      }
      catch (Exception ex)
      {
        // The failure is logged here and then passed on to the caller.
        LogMessage("BankCommunicator.GetDocumentManagers", ex);
        throw ex;
      }
      return docManagers;
    }

    public Task<List<DocumentManager>> GetStatementAsync(DateTime? dateFrom, DateTime? dateUntil, List<System.Type> managers = null)
    {
      // When no types are given, the request defaults to camt_053_001Manager and
      // camt_054_001Manager.
      if (managers == null)
        managers = new List<System.Type>() { typeof(camt_053_001Manager), typeof(camt_054_001Manager) };

      return GetDocumentManagersAsync(dateFrom, dateUntil, managers);
    }


    public static Task<List<BankConnectionSettings>> GetAllBankConnectionSettingsAsync(Control owner, TzClientManager manager, bool handlePasswordExceptions = true, CancellationToken cancellationToken = default(CancellationToken))
    {
      // The ID -1 is the marker for "all rows", so no ID filter is added to the query.
      return RequestBankConnectionSettingsAsync(-1, owner, manager, handlePasswordExceptions, cancellationToken);
    }

    public static async Task<BankConnectionSettings> GetBankConnectionSettingsAsync(int bankConnectionSettingsID, Control owner, TzClientManager manager, bool handlePasswordExceptions = true, CancellationToken cancellationToken = default(CancellationToken))
    {
      // This returns null when the request is cancelled, and also when no row matches the ID.
      return (await RequestBankConnectionSettingsAsync(bankConnectionSettingsID, owner, manager, handlePasswordExceptions, cancellationToken))?.FirstOrDefault();
    }

    private static async Task<List<BankConnectionSettings>> RequestBankConnectionSettingsAsync(int bankConnectionSettingsID, Control owner, TzClientManager manager, bool handlePasswordExceptions = true, CancellationToken cancellationToken = default(CancellationToken))
    {
      using (TzQuery sendQuery = new TzQuery(null, TzCommand.cmdQueryBankConnectionSettings))
      {
        var allSettings = new List<BankConnectionSettings>();

        // For one specific ID, a table with a single row carrying that ID is attached as the query
        // filter.
        if (bankConnectionSettingsID != -1)
        {
          TzDataRow row = new TzDataRow(TzTable.tbBankConnectionSettings);
          row.ID = bankConnectionSettingsID;

          sendQuery.DS.Tables.Add(row.ExportToDataTable());
        }

        using (TzQuery reply = await TzClient.Manager.TaskQuery(sendQuery, TzQueryExecuteOptions.Default.NoEvents))
        {
          // Cancellation is checked only after the server reply arrives, and returns null instead
          // of a list.
          if (cancellationToken.IsCancellationRequested)
            return null;

          // A server error is shown to the user, and an empty list is returned instead of
          // throwing.
          if (reply.Result != TzCommandError.errNone)
          {
            reply.ShowMessage(owner);
            return allSettings;
          }
          TzDataTable dataTable = new TzDataTable(reply.DS.Tables["BankConnectionSettings"]);

          foreach (TzDataRow row in dataTable.Rows)
          {
            string cryptedEBICS = row[TzBankConnectionSettingsFilter.bbsColumn_EBICSSettings_Encrypted].StringValue;
            // This is only defined here, and it runs only if a WrongPasswordException is caught
            // below.
            Action showWrongPassword = () =>
            {
              if (cancellationToken.IsCancellationRequested)
                return;

              MessageBox.Show(owner, TzLocalization.CreateToolTipText(510181, "Invalid password"), TzLocalization.CreateText(510181, "Bank settings password"),
                                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
            };

            try
            {
              var settingsManager = new TzSettingsManager(owner, manager);
              // The private settings are stored encrypted. Decrypting them may raise the password
              // exceptions handled below.
              cryptedEBICS = settingsManager.Decrypt(cryptedEBICS);
              PublicSettings publicSettings = PublicSettingsSerializer.Deserialize(row[TzBankConnectionSettingsFrnFilter.brfColumn_BankConnectionSettings_PublicSettings].StringValue);
              BankConnectionSettings namedSettings = new BankConnectionSettings(row.ID, CustomSerializer.Deserialize(cryptedEBICS) as IBCServerSettings,
                                                                                publicSettings,
                                                                                row[TzBankConnectionSettingsFilter.bbsColumn_Name].StringValue,
                                                                                row[TzBankConnectionSettingsFilter.bbsColumn_Description].StringValue);

              if (namedSettings.PrivateSettings is EBICSServerSettings)
              {
                // Only EBICS settings get the certificate expiry check. If the user cancels the
                // key update dialog there, the OperationCanceledException is caught below.
                CheckIsExpiredEbicsSettings(owner, manager, namedSettings);
              }

              allSettings.Add(namedSettings);
            }
            catch (Exception ex)
            {
              // A cancel here drops any settings already loaded from earlier rows and returns an
              // empty list.
              if (cancellationToken.IsCancellationRequested || ex is OperationCanceledException)
                return new List<BankConnectionSettings>();

              LogMessage("BankCommunicator.GetBankConnectionSettingsAsync", ex);

              if (handlePasswordExceptions)
              {
                if (ex is WrongPasswordException)
                {
                  // MessageBox must run on the owner's UI thread, so the call is marshalled
                  // through Invoke when this code runs on another thread.
                  if (owner != null && owner.InvokeRequired)
                  {
                    owner.Invoke(showWrongPassword);
                  }
                  else
                    showWrongPassword.Invoke();
                  return new List<BankConnectionSettings>();
                }
                else if (ex is PasswordNotEnteredException)
                  return new List<BankConnectionSettings>();
              }

              // Any other error, and any password error when handlePasswordExceptions is false, is
              // passed on to the caller.
              throw ex;
            }
          }

          return allSettings;
        }
      }
    }

    private static void CheckIsExpiredEbicsSettings(Control owner, TzClientManager manager, BankConnectionSettings namedSettings)
    {
      var settings = namedSettings.PrivateSettings as EBICSServerSettings;
      // Settings without both public keys skip the check entirely.
      if (settings.AuthenticationPubKey == null || settings.EncryptionPubKey == null)
        return;

      var expAuthDays = GetKeyExpirationDates(settings.AuthenticationKey);
      var expEncrDays = GetKeyExpirationDates(settings.EncryptionKey);
      var expSignDays = GetKeyExpirationDates(settings.SignKey);

      // The nearest expiry decides. For example, with 40, 12 and int.MaxValue days, minDays is 12,
      // and the prompt appears if the warning threshold is above 12.
      var minDays = Math.Min(expAuthDays, Math.Min(expEncrDays, expSignDays));

      // im Fehlersuchmodus zeigt Umschalt+Strg die Frage nach neuen Zertifikaten auch vor ihrem Ablauf (WinForms kennt den Zustand der Taste E nicht)
      if ((TzTypesSettings.isDebugMode && (Control.ModifierKeys & (Keys.Shift | Keys.Control)) == (Keys.Shift | Keys.Control)) || minDays < manager.Settings.CertExpWarningDays)
      {
        // The update dialog gets this callback so it can save the renewed settings back to the
        // server.
        Func<Task<bool>> saveSettingsAct = () => { return SaveBankConnectionSettingsAsync(namedSettings, owner, manager); };

        var msgBoxRes = MessageBox.Show(owner, minDays <= 0 ? string.Format(TzLocalization.Localize("ID_CERTIFICATES_EXPIRED"), namedSettings.Name) : string.Format(TzLocalization.Localize("ID_CERTIFICATES_EXPIRE_IN_X_DAYS"), namedSettings.Name, minDays),
                                          TzLocalization.Localize("ID_UPDATE_CERTIFICATE"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

        if (msgBoxRes == DialogResult.Yes)
        {
          using (var frmUpdateKeys = new FormUpdateKeys())
          {
            var result = frmUpdateKeys.ShowDialog(owner, namedSettings, saveSettingsAct);
            // Cancelling the update dialog aborts loading through OperationCanceledException,
            // which the caller turns into an empty list.
            if (result == DialogResult.Cancel)
              throw new OperationCanceledException();
          }
        }
      }
    }

    /// <summary>
    /// Returns the whole days left before the certificate's NotAfter. The cast truncates toward
    /// zero, so 2.9 days gives 2 and -0.5 days gives 0, which is shown as already expired because
    /// minDays &lt;= 0. Keys that are not certificates return int.MaxValue, so they never decide
    /// the minimum.
    /// </summary>
    private static int GetKeyExpirationDates(IKey key)
    {
      if (key is CertificateKey)
        return (int)(key as CertificateKey).NotAfter.Subtract(DateTime.Now).TotalDays;

      return int.MaxValue;
    }

    public static Task<bool> SaveBankConnectionSettingsAsync(BankConnectionSettings settings, Control owner, TzClientManager manager)
    {
      return SaveBankConnectionSettingsAsync(new List<BankConnectionSettings> { settings }, owner, manager);
    }

    /// <summary>
    /// The server receives a plain table with one row holding only the settings ID. The result is
    /// true only when the reply reports no error.
    /// </summary>
    public static async Task<bool> DeleteBankConnectionSettingsAsync(BankConnectionSettings settings, Control owner, TzClientManager manager)
    {
      DataTable table = new DataTable("BankConnectionSettings");
      table.Columns.Add("bankConnectionSettingsID", typeof(int));
      DataRow row = table.NewRow();
      row["bankConnectionSettingsID"] = settings.Id;
      table.Rows.Add(row);

      using (TzQuery sendQuery = new TzQuery(owner, TzCommand.cmdDeleteBankConnectionSettings))
      {
        sendQuery.DS.Tables.Add(table);

        using (TzQuery reply = await manager.TaskQuery(sendQuery, TzQueryExecuteOptions.Default))
        {
          return reply.Result == TzCommandError.errNone;
        }
      }
    }

    /// <summary>
    /// Makes a copy by serializing and deserializing the settings. It returns null if either step
    /// throws, or if the result is not an IBCServerSettings.
    /// </summary>
    public static IBCServerSettings CloneSettings(IBCServerSettings settings)
    {
      try
      {
        string data = CustomSerializer.Serialize(settings, false);
        IBCServerSettings cloneSettings = CustomSerializer.Deserialize(data) as IBCServerSettings;

        return cloneSettings;
      }
      catch
      {
        return null;
      }
    }

    public static void LogMessage(string message, params object[] args)
    {
      if (TzTypesSettings.EnabledFileLog)
        Logger.LogInfo(message, args);
    }

    public static void LogMessage(string source, string message)
    {
      if (TzTypesSettings.EnabledFileLog)
        Logger.LogInfo("{0}\t{1}", source, message);
    }

    public static void LogMessage(string source, Exception ex)
    {
      if (TzTypesSettings.EnabledFileLog)
      {
        // Logs the innermost exception's message and stack trace instead of the outer wrapper's.
        ex = ex.GetBaseException();
        string exMessage = ex.Message + Environment.NewLine + ex.StackTrace;
        Logger.LogInfo("{0}\t{1}", source, exMessage);
      }
    }

    private static async Task<bool> SaveBankConnectionSettingsAsync(List<BankConnectionSettings> listSettings, Control owner, TzClientManager manager)
    {
      TzSettingsManager settingsManager = new TzSettingsManager(owner, manager);
      TzDataTable tzTable = new TzDataTable(TzTable.tbBankConnectionSettings);

      foreach (var settings in listSettings)
      {
        // The serialized private settings are encrypted before they go into the encrypted-settings
        // column. Public settings are not written here.
        string publicSettings = CustomSerializer.Serialize(settings.PrivateSettings, false);
        string encryptedPublicSettings = settingsManager.Encrypt(publicSettings);

        TzDataRow row = tzTable.NewRow();
        tzTable.Rows.Add(row);
        row.ID = settings.Id;
        row[TzBankConnectionSettingsFilter.bbsColumn_EBICSSettings_Encrypted].Value = encryptedPublicSettings;
        row[TzBankConnectionSettingsFilter.bbsColumn_Name].Value = settings.Name;
        row[TzBankConnectionSettingsFilter.bbsColumn_Description].Value = settings.Description;
      }

      using (TzQuery sendQuery = new TzQuery(owner, TzCommand.cmdInsertUpdateBankConnectionSettings))
      {
        sendQuery.DS.Tables.Add(tzTable.Export());

        using (TzQuery reply = await TzClient.Manager.TaskQuery(sendQuery, TzQueryExecuteOptions.Default))
        {
          if (reply.Result != TzCommandError.errNone)
            return false;

          TzDataTable dataTable = new TzDataTable(reply.DS.Tables["BankConnectionSettings"]);
          // The IDs the server assigns are copied back by position, and only when the reply has
          // exactly as many rows as were sent. If the counts differ, no IDs are updated, but the
          // method still returns true.
          if (listSettings.Count == dataTable.Rows.Count)
          {
            for (int i = 0; i < listSettings.Count; i++)
            {
              listSettings[i].Id = dataTable.Rows[i].ID;
            }
          }
        }
      }
      return true;
    }

    private IBCManager GetManagerFromSettings(IBCServerSettings settings)
    {
      // Each settings type creates its own manager, so the type of PrivateSettings decides which
      // manager Init connects.
      return settings.CreateManager();
    }
  }
}
