using System.Collections.Generic;

namespace IxtaVik.Encryption
{
    /// <summary>
    /// Symmetrische Verschlüsselung von Bytes mit einer Passphrase
    /// </summary>
    public interface IEncryptionProvider
    {
        byte[] Encrypt(string passPhrase, byte[] data);
        byte[] Decrypt(string passPhrase, byte[] data);
    }

    /// <summary>
    /// Verschlüsselt Einstellungen (Text) mit dem Master-Passwort
    /// </summary>
    public interface ISettingsEncryptor
    {
        string Encrypt(string password, string settings);
        string Decrypt(string password, string ecnryptedSettings);
    }

    /// <summary>
    /// Passwort-Hash mit Salz: erzeugen und prüfen
    /// </summary>
    public interface IHasher
    {
        string GetHash(string password);
        bool VerifyHash(string password, string hash);
    }

    public interface IBytesToStringConverter
    {
        byte[] GetBytes(string text);
        string GetString(byte[] bytes);
    }

    /// <summary>
    /// Hält das Master-Passwort für eine Zeit (CashPeriod in ms) im Speicher
    /// </summary>
    public interface IPasswordCashProvider
    {
        bool IsAlive { get; }
        string Password { get; set; }
    }

    /// <summary>
    /// Fragt den Benutzer nach dem Master-Passwort
    /// </summary>
    public interface IPasswordProvider
    {
        string ChangePasword();
        string GetPassword();
    }

    /// <summary>
    /// Ablage des Master-Passwort-Hashs
    /// </summary>
    public interface IHashStorage
    {
        string GetHash();
        bool SaveHash(string masterPassHash);
    }

    /// <summary>
    /// Liefert und speichert die verschlüsselten Einstellungen der Objekte
    /// </summary>
    public interface ISettingsProvider
    {
        IList<object> GetSettingsObjects();
        string GetObjectSettings(object obj);
        void SetObjectSettings(object obj, string settings);
        bool SaveSettingsObjects(IList<object> settingsObjects);
    }

    public interface ISettingsManager
    {
        string Encrypt(string setting);
        string Decrypt(string setting);
        string GetPassword(bool useCache = false, bool onlyCache = false);
    }

    /// <summary>
    /// Ablage der verschlüsselten Zellen: liest die Zeilen mit verschlüsselten Einstellungen und speichert sie
    /// (nach dem Wechsel des Master-Passworts) zurück
    /// </summary>
    public interface ITzDataRowStorage
    {
        IList<TzDataRow> GetSettingsDataRows();
        bool SaveSettingsDataRows(IList<TzDataRow> dataRows);
    }
}
