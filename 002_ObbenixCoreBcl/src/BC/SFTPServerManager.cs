using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using LanviRa.BCLogger;
using Obbenix.Core.Bcl.BC.EBICSBCManger;
using Renci.SshNet;
using ZALVILIX;

namespace SelviRel;

/// <summary>
/// BC Manager for SFTP Server: legt Zahlungsaufträge im Upload-Ordner ab und holt die Dateien
/// (XML oder ZIP) aus den Ordnern der verlangten Dokumentarten
/// </summary>
public class SFTPServerManager : IBCManager
{
  private SFTPServerSettings _settings;

  public bool IsConnected => _settings != null;

  public IBCResult Connect(IBCServerSettings settings, PublicSettings publicSettings)
  {
    _settings = settings as SFTPServerSettings;
    if (_settings == null)
      return new BCResult() { CommandOK = false, Details = "No SFTP settings" };

    // Verbindung und Anmeldung prüfen
    try
    {
      using (var client = CreateClient())
      {
        client.Connect();
        client.Disconnect();
      }
      return new BCResult() { CommandOK = true };
    }
    catch (Exception ex)
    {
      Logger.LogInfo("SFTP connect to {0} failed: {1}", _settings.Information, ex.Message);
      return new BCResult() { CommandOK = false, Details = ex.Message };
    }
  }

  public IBCResult Connect(IBCServerSettings settings)
  {
    return Connect(settings, new PublicSettings());
  }

  public IBCResult Disconnect()
  {
    _settings = null;
    return new BCResult() { CommandOK = true };
  }

  public void Dispose()
  {
    _settings = null;
  }

  public Task<IBCResponse> SendFilesRequestAsync(IBCRequest request)
  {
    if (_settings == null)
      throw new Exception("Not connected");

    return Task.Run<IBCResponse>(() =>
    {
      var response = new BCResponse() { CommandOK = true };
      using (var client = CreateClient())
      {
        client.Connect();
        foreach (var file in request.RequestContent)
        {
          var manager = this.GetManager(file.Content);
          string folder = GetUploadFolder(manager);
          string path = Combine(folder, string.IsNullOrEmpty(file.Name) ? file.ID + ".xml" : file.Name);
          Logger.LogInfo("SFTP upload {0}", path);
          using (var stream = new MemoryStream(new UTF8Encoding(false).GetBytes(file.Content)))
            client.UploadFile(stream, path, true);
        }
        client.Disconnect();
      }
      return response;
    });
  }

  public Task<BCResponse> GetFilesRequestAsync(IBCRequest request)
  {
    if (_settings == null)
      throw new Exception("Not connected");

    return Task.Run(() =>
    {
      var response = new BCResponse() { CommandOK = true };
      string fileID = request.RequestContent != null && request.RequestContent.Count > 0 ? request.RequestContent[0].ID : string.Empty;
      using (var client = CreateClient())
      {
        client.Connect();
        foreach (var manager in request.Managers)
        {
          string folder = GetDownloadFolder(manager);
          foreach (var entry in client.ListDirectory(string.IsNullOrEmpty(folder) ? "." : folder).Where(f => f.IsRegularFile))
          {
            // Zeitraum: Änderungsdatum der Datei
            if (request.DateFrom != null && entry.LastWriteTime.Date < request.DateFrom.Value.Date)
              continue;
            if (request.DateUntil != null && entry.LastWriteTime.Date > request.DateUntil.Value.Date)
              continue;

            Logger.LogInfo("SFTP download {0}", entry.FullName);
            foreach (var file in EbicsResponseHelper.ReadFiles(client.ReadAllBytes(entry.FullName)))
              response.ResponseContent.Add(new BCContentFile() { ID = fileID, Name = file.Key.Length > 0 ? file.Key : entry.Name, Content = file.Value });
          }
        }
        client.Disconnect();
      }
      return response;
    });
  }

  private SftpClient CreateClient()
  {
    AuthenticationMethod method;
    if (_settings.UseKeyFile)
      method = new PrivateKeyAuthenticationMethod(_settings.UserName, SFTPHelper.CreatePrivateKeyFile(Convert.FromBase64String(_settings.KeyContent), _settings.KeyPassword));
    else
      method = new PasswordAuthenticationMethod(_settings.UserName, _settings.Password);

    return new SftpClient(new ConnectionInfo(_settings.ServerUrl, _settings.Port, _settings.UserName, method));
  }

  private string GetUploadFolder(DocumentManager manager)
  {
    if (this.IsOfDocumentType<pain_001_001Manager>(manager))
      return _settings.Pain001SubFolder;
    if (this.IsOfDocumentType<pain_008_001Manager>(manager))
      return _settings.Pain008SubFolder;
    throw new ArgumentException("Unsupported file format");
  }

  private string GetDownloadFolder(Type managerType)
  {
    if (this.IsOfDocumentType<camt_053_001Manager>(managerType))
      return _settings.Camt053SubFolder;
    if (this.IsOfDocumentType<camt_054_001Manager>(managerType))
      return _settings.Camt054SubFolder;
    if (this.IsOfDocumentType<pain_002_001Manager>(managerType))
      return _settings.Pain002SubFolder;
    throw new ArgumentException("Unsupported file format");
  }

  private static string Combine(string folder, string name)
  {
    return string.IsNullOrEmpty(folder) ? name : folder.TrimEnd('/') + "/" + name;
  }
}
