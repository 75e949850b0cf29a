/*==============================================================================*/
/**
  @file     TzIxtaVikHelper.cs
  @brief    Расширение и утилиты к IxtaVik

  Класс ObbenixSQLServer

*/
/*==============================================================================*/
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxtaVik
{
/// <summary>  
/// Класс расширения описания сервера SQL
/// </summary>
public class ObbenixSQLServer : IXmlAttributeOverrides
{
    /// <summary>
    /// Cache of the plain password. Null means it has not yet been decrypted from RSAP and Salt.
    /// </summary>
    private string _password = null;

    /// <summary>  
    /// Пароль для sa аккаунта
    /// </summary>
    public string Password
    {
        get {
            // Decryption is lazy. An object filled from Salt and RSAP only calls UnprotectBS when
            // Password is first read.
            if (_password == null)
                _password = TzIxtaVikHelper.UnprotectBS(RSAP, Salt, System.Security.Cryptography.DataProtectionScope.LocalMachine);
            return _password; }
        set {
            // Assigning the same value keeps the current Salt and RSAP. Any other value gets a
            // fresh salt and is protected again in LocalMachine scope.
            if (_password != value)
            {
                Salt = TzUtils.generateSalt();
                RSAP = TzIxtaVikHelper.ProtectSB(value, Salt, System.Security.Cryptography.DataProtectionScope.LocalMachine);
                _password = value;
            }
        }
    }
    /// <summary>  
    /// Соль для защиты пароля 
    /// </summary>
    public byte[] Salt;
    /// <summary>  
    /// Защищённое значение пароля
    /// </summary>
    public byte[] RSAP;
    /// <summary>  
    /// Ошибка связи с сервером SQL
    /// </summary>
    public TzCommandError Error;

    /// <summary>
    /// Удачность авторизации
    /// </summary>
    public bool Checked;
    /// <summary>
    /// Флаг, определяющий версию сервера (MS если true, иначе Express)
    /// </summary>
    public bool IsMsSQL;


    /// <summary>  
    /// Имя сервера
    /// </summary>
    public string Name = string.Empty;
    /// <summary>  
    /// Имя ПК сервера
    /// </summary>
    public string ComputerName = string.Empty;
    /// <summary>
    /// Логин (sa)
    /// </summary>
    public string Login = TzTypesSettings.saUser;
    /// <summary>  
    /// Windows NT Integrated Security
    /// </summary>
    public bool SSPI = TzTypesSettings.useSSPI;
    /// <summary>  
    /// Сервер локальный
    /// </summary>
    public bool IsLocal = true;

    /// <summary>
    /// Путь автобэкапа
    /// </summary>
    public string BackupDirectory = string.Empty;

    /// <summary>
    /// Путь бэкапа
    /// </summary>
    public string BackupPath = string.Empty;

    /// <summary>
    /// Версия SQL
    /// </summary>
    public string SqlVersion = string.Empty;

    /// <summary>
    /// Файлы описания баз данных на сервере
    /// </summary>
    public List<DradeRen> Databases { get; private set; } = new List<DradeRen>();

    /// <summary>
    /// Системное сообщение
    /// </summary>
    public string Message = string.Empty;

    /// <summary>
    /// Конструктор
    /// </summary>
    public ObbenixSQLServer()
    {
        // Field initializers never set RSAP, so a new object always protects the default sa
        // password here. The cache is then cleared, so the next read goes through decryption.
        // XmlSerializer calls this constructor too and sets the stored Salt and RSAP afterwards.
        if (RSAP == null)
        {
            Password = TzTypesSettings.saPassword;
            _password = null;
        }
    }

    /// <summary>
    /// Конструктор копии
    /// </summary>
    /// <param name="server">Копируемый объект</param>
    /// <param name="byChecked">Копировать только выбранные базы данных</param>
    /// <param name="withDatabases">Копировать ли информацию о БД</param>
    public ObbenixSQLServer(ObbenixSQLServer server, Boolean byChecked = false, Boolean withDatabases = true) 
    {
        server.CopyFieldsTo(this, false);
        if (withDatabases)
        {
            foreach (DradeRen db in server.Databases)
            {
                // With byChecked false every database is copied. With true, only those whose
                // Checked is set are copied. Each one is a new DradeRen, so the copy's list holds
                // no source instances.
                if (!byChecked || db.Checked)
                {
                    DradeRen dbc = new DradeRen(db,false,false);
                    Databases.Add(dbc);
                }
            }
        }
    }
    /// <summary>
    /// Получить копию коллекции баз
    /// </summary>
    public List<DradeRen> GetCopyOfDatabases()
    {
        List<DradeRen> res = new List<DradeRen>();
        foreach (DradeRen db in Databases)
            res.Add(new DradeRen(db, false, false));
        return res;
    }

    /// <summary>
    /// Сериализовать с текущим подмножеством полей (для этого переопределяется выполнение 
    /// <see cref="SetXMLOverrides(System.Xml.Serialization.XmlAttributeOverrides,TzSettingsKey[])"/>)
    /// </summary>
    /// <param name="keys"></param>
    /// <returns></returns>
    public string ToXML(params TzSettingsKey[] keys)
    {
        return SettingsToXML(this, keys);
    }

    /// <summary>
    /// Десериализовать
    /// </summary>
    /// <param name="xml">XML</param>
    public void FromXML(string xml)
    {
        // A null or empty xml yields a default object, so this instance is reset and its Databases
        // cleared.
        ObbenixSQLServer server = SettingsFromXML(xml);
        server.CopyFieldsTo(this, false);
        Databases.Clear();
        foreach (DradeRen db in server.Databases)
            Databases.Add(new DradeRen(db, false, false));
    }

    /// <summary>
    /// Интерфейсный метод, определяющий подмножества полей в сериализации
    /// </summary>
    /// <param name="overrides">Набор замен при сериализации</param>
    /// <param name="keys">Ключи подмножеств полей для сериализации</param>
    public void SetXMLOverrides(System.Xml.Serialization.XmlAttributeOverrides overrides, params TzSettingsKey[] keys)
    {
        System.Xml.Serialization.XmlAttributes ignoreAttributes = new System.Xml.Serialization.XmlAttributes() { XmlIgnore = true };
        System.Collections.Generic.HashSet<TzSettingsKey> setKeys = new System.Collections.Generic.HashSet<TzSettingsKey>(keys);

        // With withPass the XML holds the plain Password and no Salt or RSAP. Without it, Password
        // is never written and only the protected pair is.
        if (setKeys.Contains(TzSettingsKey.withPass))
        {
            overrides.Add<ObbenixSQLServer>(m => m.Salt, ignoreAttributes);
            overrides.Add<ObbenixSQLServer>(m => m.RSAP, ignoreAttributes);
        }
        else
            overrides.Add<ObbenixSQLServer>(m => m.Password, ignoreAttributes);


        if (!setKeys.Contains(TzSettingsKey.withLocal))
        {
            overrides.Add<ObbenixSQLServer>(m => m.IsLocal, ignoreAttributes);
            overrides.Add<ObbenixSQLServer>(m => m.ComputerName, ignoreAttributes);
        }
        if (!setKeys.Contains(TzSettingsKey.withChecked))
            overrides.Add<ObbenixSQLServer>(m => m.Checked, ignoreAttributes);

        // This is the only key that hides a field when present. The other keys show fields when
        // present.
        if (setKeys.Contains(TzSettingsKey.withoutDatabases))
            overrides.Add<ObbenixSQLServer>(m => m.Databases, ignoreAttributes); 

        if (!setKeys.Contains(TzSettingsKey.withBackupInfo))
        {
            overrides.Add<ObbenixSQLServer>(m => m.Error, ignoreAttributes);
            overrides.Add<ObbenixSQLServer>(m => m.Message, ignoreAttributes);
        }

        // DradeRen overrides come from the first database only. An empty list registers none for
        // DradeRen.
        if (Databases.Count > 0)
            ((IXmlAttributeOverrides)Databases[0]).SetXMLOverrides(overrides, keys);

        // SqlVersion is left out for every key set.
        overrides.Add<ObbenixSQLServer>(m => m.SqlVersion, ignoreAttributes);
    }

    /// <summary>
    /// Список имен фильтров (подкаталогов) для бэкапов
    /// </summary>
    public List<String> GetSubFolders()
    {
        System.Collections.Generic.HashSet<String> set = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (DradeRen db in Databases)
        {
            foreach (String s in db.Backups)
            {
                // A path with no folder part, e.g. "db1.bak", adds an empty name. Names differing
                // only in case count once.
                String nam = System.IO.Path.GetDirectoryName(s);
                if (!set.Contains(nam))
                    set.Add(nam);
            }
        }
        return set.OrderBy(s => s).ToList();
    }
    /// <summary>
    /// Получить полный маршрут для автобэкапа БД для этого сервера
    /// </summary>
    /// <param name="db"></param>
    /// <returns></returns>
    public string GetAutoBackupPath(DradeRen db)
    {
        // E.g. BackupDirectory "D:\Bak" and PathID 42 give "D:\Bak\42.backup".
        return System.IO.Path.Combine(BackupDirectory, db.PathID + ".backup");
    }
    /// <summary>
    /// Строковое представление объекта ObbenixSqlServer
    /// </summary>
    /// <returns>Имя сервера (а не тип): удобно при прямой привязке коллекции</returns>
    public override string ToString()
    {
        return Name;
    }

    static public string SettingsToXML(ObbenixSQLServer server, params TzSettingsKey[] keys)
    {
        System.Xml.Serialization.XmlAttributeOverrides ov = new System.Xml.Serialization.XmlAttributeOverrides();
        server.SetXMLOverrides(ov, keys);

        System.Xml.Serialization.XmlSerializer ser = TzSettings.GetSerializer(typeof(ObbenixSQLServer), ov);
        using (System.IO.StringWriter sw = new System.IO.StringWriter())
        {
            ser.Serialize(sw, server);
            return sw.ToString();
        }
    }

    static public ObbenixSQLServer SettingsFromXML(string xml)
    {
        if (string.IsNullOrEmpty(xml))
            return new ObbenixSQLServer();

        // No overrides are applied here, so any field present in the XML is read, whichever keys
        // wrote it.
        System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(ObbenixSQLServer));
        using (System.IO.StringReader sr = new System.IO.StringReader(xml))
        {
            return (ObbenixSQLServer)ser.Deserialize(sr);
        }
    }
}


}
