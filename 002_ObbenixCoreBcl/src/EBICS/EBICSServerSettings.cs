using System;
using Obbenix.Core.Bcl.BC.EBICSBCManger;
using Obbenix.Core.Bcl.EBICS.Keys;
using ZALVILIX;
using LanviRa.EBICS;
using LanviRa.EBICS.Keys;
using KeyProvider = LanviRa.EBICS.Keys.KeyProvider;

namespace SelviRel;

/// <summary>
/// Settings of EBICS Server communication
/// </summary>
public class EBICSServerSettings : EBICSBankSettings, IBCServerSettings
{
  /// <summary>
  /// Static manager ID
  /// Only one instance per system
  /// </summary>
  public static int ID = -1;

  public string BankName { get; set; }

  /// <summary>
  /// Port des EBICS-Servers; 0: der Port der Url
  /// </summary>
  public int Port { get; set; }

  /// <summary>
  /// Adresse des EBICS-Servers: die Url, mit dem Port, wenn einer angegeben ist und die Url keinen eigenen nennt
  /// </summary>
  public string GetServerUrl()
  {
    if (Port <= 0 || string.IsNullOrEmpty(Url) || !Uri.TryCreate(Url, UriKind.Absolute, out Uri uri) || !uri.IsDefaultPort)
      return Url;
    return new UriBuilder(uri) { Port = Port }.Uri.ToString();
  }

  public const int DEFAULT_KEY_SIZE = 2048;

  public string AuthorizationPublicKeyDigest { get; set; }
  public string EncryptionPulbicKeyDigest { get; set; }
  public string AuthorizationPublicKeyDigest_V3 { get; set; }
  public string EncryptionPulbicKeyDigest_V3 { get; set; }

  /// <summary>
  /// Der Teilnehmer verwendet den Authentifikationsschlüssel auch zur Verschlüsselung (ein Schlüssel statt zwei;
  /// KeyHelper.GenerateKeys erzeugt dann einen gemeinsamen Schlüssel)
  /// </summary>
  public bool UseAuthenticationSerfForEncryption { get; set; }

  public string pain001OrderType { get; set; } = "XE2";
  public string pain008OrderType { get; set; } = "XE3";
  public string pain002OrderType { get; set; } = "Z01";
  public string camt53OrderType { get; set; } = "Z53";
  public string camt54OrderType { get; set; } = "Z54";


  public string pain001FileFormat { get; } = "pain.001";
  public string pain008FileFormat { get; } = "pain.008";
  public string pain002FileFormat { get; } = "pain.002";
  public string camt53FileFormat { get; } = "camt.053";
  public string camt54FileFormat { get; } = "camt.054";

  public ServiceParams Pain001ServiceParams { get; set; } = new ServiceParams("MCT", "CH", string.Empty, "pain.001", "03", string.Empty);
  public bool AutoDetectPain001Params { get; set; } = true;
  public ServiceParams Pain002ServiceParams { get; set; } = new ServiceParams("PSR", "CH", string.Empty, "pain.002", "03", "ZIP");
  public bool AutoDetectPain002Params { get; set; } = true;
  public ServiceParams Pain008ServiceParams { get; set; } = new ServiceParams("MCT", "CH", string.Empty, "pain.008", "02", string.Empty);
  public bool AutoDetectPain008Params { get; set; } = true;
  public ServiceParams Camt053ServiceParams { get; set; } = new ServiceParams("EOP", "CH", string.Empty, "camt.053", "04", "ZIP");
  public bool AutoDetectCamt053Params { get; set; } = true;
  public ServiceParams Camt054ServiceParams { get; set; } = new ServiceParams("REP", "CH", string.Empty, "camt.054", "04", "ZIP");
  public bool AutoDetectCamt054Params { get; set; } = true;


  public IBCManager CreateManager()
  {
    return new EBICSServerManager();
  }

  public override string ToString()
  {
    return "EBICS Bank Settings";
  }

  public string Information
  {
    get
    {
      return $"EBICS version {Version}";
    }
  }

  // Dateinamen der gesicherten Schlüssel des Teilnehmers (je Schlüssel sein Verfahren: Authentifikation,
  // Verschlüsselung, Signatur): bis H004 RSA-Schlüssel als Text (.key), ab H005 Zertifikate als PKCS#12 (.p12)
  public string AuthorizationFileName { get { return KeyFileName(AuthenticationVersion.ToString()); } }
  public string EncryptionFileName { get { return KeyFileName(EncryptionVersion.ToString()); } }
  public string SignatureFileName { get { return KeyFileName(SignatureVersion.ToString()); } }

  private string KeyFileName(string keyType)
  {
    return string.Format("{0}_{1}_{2}_{3}{4}", HostID, PartnerID, UserID, keyType, Version < EbicsVersion.H005 ? ".key" : ".p12");
  }

  public EBICSServerSettings() : base() { }
}
