/*
 * Creates, stores and exports the RSA key kept in SFTPServerSettings and builds SSH.NET
 * PrivateKeyFile objects from key bytes. KeyContent holds the base64 of the exported key text and
 * KeyPassword the password it was exported with. The two are always written together, because
 * every reader decodes KeyContent with KeyPassword.
 */
using Renci.SshNet;
using Renci.SshNet.Common;
using Renci.SshNet.Security;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using LanviRa.EBICS.Keys;
using KeyWriter = Obbenix.Core.Bcl.EBICS.Keys.KeyWriter;
using enc = System.Text.Encoding;

namespace SelviRel;

public static class SFTPHelper
{
  private static readonly FieldInfo _keyPI;
  private static readonly PropertyInfo _hostKeyPI;

  static SFTPHelper()
  {
    _keyPI = typeof(PrivateKeyFile).GetField("_key");
    _hostKeyPI = typeof(PrivateKeyFile).GetProperty("HostKey");
  }

  public static PrivateKeyFile CreatePrivateKeyFile(byte[] bytes, string pass)
  {
    // The object is created without running a constructor, and its HostKey is then set through the
    // cached reflection PropertyInfo with an ssh-rsa algorithm built from the full RSA private
    // parameters.
    var keyFile = FormatterServices.GetUninitializedObject(typeof(PrivateKeyFile)) as PrivateKeyFile;
    var ss = KeyProvider.GetKeyFromBytes(bytes, pass).PrivateKey.ExportParameters(true);
    var rSAKey = new RsaKey(GetBigInteger(ss.Modulus), GetBigInteger(ss.Exponent), GetBigInteger(ss.D), GetBigInteger(ss.P), GetBigInteger(ss.Q), GetBigInteger(ss.InverseQ));
    var hostKeyAlgorithm = new KeyHostAlgorithm("ssh-rsa", rSAKey);
    _hostKeyPI.SetValue(keyFile, hostKeyAlgorithm);

    return keyFile;
  }

  private static BigInteger GetBigInteger(byte[] bytes)
  {
    // RSAParameters arrays are big-endian and unsigned, while this BigInteger takes little-endian
    // two's-complement bytes. The bytes are reversed and a zero byte is added so the value cannot
    // read as negative: {0x80} becomes {0x80,0x00}, which is 128 and not -128.
    return new BigInteger(Enumerable.Reverse(bytes).Concat(new byte[] { 0 }).ToArray());
  }

  /// <summary>
  /// Generate new key
  /// </summary>
  public static async Task GenerateKeyAsync(this SFTPServerSettings settings, int keySize)
  {
    // A fresh random GUID string serves as the export password and is saved alongside the key.
    var password = Guid.NewGuid().ToString();


    var bytes = await Task.Factory.StartNew(() =>
    {
      try
      {
        #pragma warning disable CA1416 // Validate platform compatibility
        var services = new RSACryptoServiceProvider(keySize);
        // Keeps the generated key out of the persistent key container store.
        services.PersistKeyInCsp = false;
        var writer = new KeyWriter();
        var text = writer.ExportPrivateKey(services, password, null);
        return enc.UTF8.GetBytes(text);
        #pragma warning restore CA1416 // Validate platform compatibility
      }
      catch
      {
        return null;
      }
    });

    // Any failure during generation yields null, and the settings then stay unchanged.
    if (bytes == null)
      return;

    settings.KeyContent = Convert.ToBase64String(bytes);
    settings.KeyPassword = password;
  }

  public static string GenerateKeyFile(this SFTPServerSettings settings, string password)
  {
    // The stored key is decoded with its stored password and exported again under the caller's
    // password.
    var services = KeyProvider.GetKeyFromBytes(Convert.FromBase64String(settings.KeyContent), settings.KeyPassword);
    var writer = new KeyWriter();
    return writer.ExportPrivateKey(services, password, null);
  }

  public static string GeneratePublicKeyFile(this SFTPServerSettings settings)
  {
    var services = KeyProvider.GetKeyFromBytes(Convert.FromBase64String(settings.KeyContent), settings.KeyPassword);
    var writer = new KeyWriter();
    return writer.ExportPublicKey(services);
  }

  public static void SaveKeyFile(this SFTPServerSettings settings, string path, string password)
  {
    File.WriteAllText(path, GenerateKeyFile(settings, password), enc.ASCII);
  }

  public static void SavePubKeyFile(this SFTPServerSettings settings, string path)
  {
    File.WriteAllText(path, GeneratePublicKeyFile(settings), enc.ASCII);
  }

  public static void LoadKeyFile(this SFTPServerSettings settings, string path, string password)
  {
    // Parsing through CreatePrivateKeyFile comes first, so an exception it raises leaves
    // KeyContent and KeyPassword as they were.
    var bytes = File.ReadAllBytes(path);

    //validate
    CreatePrivateKeyFile(bytes, password);

    //save
    settings.KeyContent = Convert.ToBase64String(bytes);
    settings.KeyPassword = password;
  }
}
