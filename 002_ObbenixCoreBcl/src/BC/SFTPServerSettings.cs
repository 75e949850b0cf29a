using System;

namespace SelviRel;

/// <summary>
/// Settings of SFTP Server communication: Server, Benutzer mit Schlüssel (PEM, mit Kennwort)
/// und die Unterordner je Dokumentart
/// </summary>
public class SFTPServerSettings : IBCServerSettings
{
  public string ServerUrl { get; set; }
  public int Port { get; set; } = 22;
  public string UserName { get; set; }

  /// <summary>
  /// Anmeldung mit Schlüssel (KeyContent, KeyPassword) statt Kennwort
  /// </summary>
  public bool UseKeyFile { get; set; } = true;
  public string Password { get; set; }

  /// <summary>
  /// Privater Schlüssel als Base64 der PEM-Datei
  /// </summary>
  public string KeyContent { get; set; }
  public string KeyPassword { get; set; }

  public string Pain001SubFolder { get; set; }
  public string Pain002SubFolder { get; set; }
  public string Pain008SubFolder { get; set; }
  public string Camt053SubFolder { get; set; }
  public string Camt054SubFolder { get; set; }

  public IBCManager CreateManager()
  {
    return new SFTPServerManager();
  }

  public string Information
  {
    get
    {
      return $"SFTP {ServerUrl}:{Port}";
    }
  }

  public override string ToString()
  {
    return "SFTP Bank Settings";
  }
}
