using System;
using System.Data;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IxtaVik
{
  #region Проводки по выгрузке документов для эл. счетов

  public enum EInvoicePostingType
  {
    NONE,
    NORMAL,
    LINEITEMALLOWANCEANDCHARGE,
    GLOBALALLOWANCEANDCHARGE,
    SHIPPINGANDHANDLING,
    ROUNDING,
    // MWST-Zeilen und Gesamtbetrag einer E-Rechnung (Buchungen ohne eigenes Konto der Partei; 015 Rechnungsmaske, 009 GetInvoice)
    VAT,
    TotalAmount,
    // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
    Discount_Line = LINEITEMALLOWANCEANDCHARGE,
    Discount_Global = GLOBALALLOWANCEANDCHARGE,
    VATMerge = VAT,
    Total = TotalAmount,

  }

  #endregion Проводки по выгрузке документов для эл. счетов

  #region Windows Task

  /// <summary>
  /// The Guid and the member order must match the native interface. With InterfaceIsIUnknown,
  /// methods are called by vtable slot, so reordering them calls the wrong native method.
  /// </summary>
  [System.Runtime.InteropServices.Guid("148BD528-A2AB-11CE-B11F-00AA00530503")]
  [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
  interface IEnumWorkItems
  {
    /// <summary>
    /// PreserveSig hands back the HRESULT as an int instead of throwing. A short read (S_FALSE, 1)
    /// therefore reaches the caller, and Fetched says how many names arrived.
    /// </summary>
    [System.Runtime.InteropServices.PreserveSig]
    int Next([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]uint RequestCount, out IntPtr Names, out uint Fetched);
    /// <summary>
    /// These methods have no PreserveSig, so a failing HRESULT from Skip, Reset or Clone is thrown
    /// as an exception.
    /// </summary>
    void Skip([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]uint Count);
    void Reset();

    void Clone([System.Runtime.InteropServices.Out][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]out IEnumWorkItems EnumWorkItems);
  }

  #endregion

  #region Delegates

  /// <summary>
  /// Событие неудачной операции с данными
  /// </summary>
  public delegate TzCommandError CmdEventHandler();

  public delegate bool   BoolEventHandler();
  public delegate void   Bool2EventHandler(bool value);

  /// <summary>
  /// Делегат события закрытия формы. Необходим для возвращения аргументов EventArgs
  /// </summary>
  public delegate void ExitEventHandler(ExitEventArgs args);

  /// <summary>
  /// Делегат события получения объекта <see cref="DataTable"/>
  /// </summary>
  public delegate DataTable DataTableEventHandler();

  /// <summary>
  /// Делегат события получения объекта <see cref="IList"/>
  /// </summary>
  public delegate void IListDelegate(IList list);

  /// <summary>
  /// Делегат события получения объекта <see cref="DataSet"/>
  /// </summary>
  public delegate void DataSetEventHandler(DataSet ds);

  /// <summary>
  /// Delegate для получения объекта <see cref="DataTable"/>
  /// </summary>
  public delegate void DataTableDelegate(DataTable dt);

  /// <summary>
  /// Делегат события получения объекта <see cref="Form"/>
  /// </summary>
  public delegate void FormEventHandler(Form form);

  /// <summary>
  /// Делегат метода шифрования <see cref="ObbenixCrypt"/>
  /// </summary>
  public delegate int BufferHandler(byte[] buffer, int offset, int size);

  /// <summary>
  /// Делегат события проверки прав доступа к меню
  /// </summary>
  public delegate bool AccessEventHandler(TzAccessArea area, TzAccessMethod method);

  #endregion Delegates

  #region Enums

  /// <summary>
  /// Состояние процесса выполнения команды (свойство команды TzCommand)
  /// </summary>
  public enum CmdState
  {
    /// <summary>
    /// Processing, Init and Done take 0, 1 and 2 implicitly, and Progress is another name for 0.
    /// </summary>
    Processing, Init, Done,
    // Namen der Serverkonsole (FenvaVik TzFormMain): Progress = Befehl in Arbeit,
    // Connect = Client verbunden, Drop = Client getrennt (neue Werte nach dem letzten)
    Progress = Processing,
    /// <summary>
    /// Connect and Drop are fixed at 3 and 4, just past Done. A member inserted before Done would
    /// push Done to 3 and make it equal Connect.
    /// </summary>
    Connect = 3,
    Drop = 4
  };

  /// <summary>
  ///  Перечисление фильтров для таблицы BankConnection
  /// </summary>
  [TzSetupTable(TzTable.BankConnection)]
  public enum BankConnectionFilter
  {
    /// <summary>
    /// Each member's value comes from its position, from Id = 0 to BankSettingsType = 3. Reordering
    /// members changes the values.
    /// </summary>
    [TzField("Id", TzFieldType.Integer1m)]
    Id,
    [TzField("Name", TzFieldType.String, 1, 0)]
    Name,
    [TzField("Description", TzFieldType.String, 1, 0)]
    Description,
    [TzField("BankSettingsType", TzFieldType.Integer0)]
    BankSettingsType,
  }

  public enum X509CertificateEnum
  {
    All, 
    ForSign,
    ForEncrypt,
    /// <summary>
    /// Other, ClientSSL and ServerSSL reuse 0, 1 and 2. They equal All, ForSign and ForEncrypt, and
    /// no comparison can tell a pair apart.
    /// </summary>
    Other = 0,
    ClientSSL = 1,
    ServerSSL = 2
  }

  /// <summary>
  /// с какого расширения смотрятся failed файлы автоматизации
  /// </summary>
  public enum FailedFilesExtension
  {
    /// <summary>
    /// XML is 0, so a default or unset value means XML.
    /// </summary>
    XML,
    Excel
  }

  /// <summary>
  /// получение страниц для описания меню 
  /// </summary>
  public enum HelpContent
  {
    /// <summary>
    /// Values follow declaration order, from Begin = 0 to FULLPOSSIBILITIES = 7. New pages belong
    /// at the end so existing values keep their meaning.
    /// </summary>
    Begin,
    Shell,
    Menu,
    Admin,
    BookEmployee,
    ETrade,
    AutomationClass, 
    FULLPOSSIBILITIES
  }

  /// <summary>
  /// Переключатель для определения чтения индексов и значений
  /// </summary>
  public enum TzFormXmlReadState { ReadCaption, ReadValue }

  /// <summary>
  /// Типы задач автоматизации RenvaVex
  /// </summary>
  public enum AutomationTaskType { All, Maintenance, Client, Report,
    // Namen der Aufrufer (013, 026)
    ALL = All, MAINTENANCE = Maintenance, CLIENT = Client, REPORT = Report,
    // Namen der Aufgaben-Liste (026 AutomationControl, IActionSettingsHelper): Wartung der Datenbanken, Mandanten-Aufgaben
    System = Maintenance, Database = Maintenance, None = Client,
    // Name der Druckaufgabe (015 TzReportTotalControl: Berichtssammlung drucken)
    PrintReport = Report,
    // Name der Automatisierung im Client (015 TzFormAutomation): Aufgaben, die Berichte (Dokumente) erzeugen
    DocumentGenerating = Report }

  /// <summary>
  /// Атрибуты окна DWM
  /// </summary>
  public enum DWMWINDOWATTRIBUTE
  {
    /// <summary>
    /// These numbers go to DWM as native attribute IDs and must stay explicit. The gaps at 18-19
    /// and 21-32 and the value 1029 mean implicit numbering would send the wrong IDs.
    /// </summary>
    DWMWA_NCRENDERING_ENABLED             = 1,
    DWMWA_NCRENDERING_POLICY              = 2,
    DWMWA_TRANSITIONS_FORCEDISABLED       = 3,
    DWMWA_ALLOW_NCPAINT                   = 4,
    DWMWA_CAPTION_BUTTON_BOUNDS           = 5,
    DWMWA_NONCLIENT_RTL_LAYOUT            = 6,
    DWMWA_FORCE_ICONIC_REPRESENTATION     = 7,
    DWMWA_FLIP3D_POLICY                   = 8,
    DWMWA_EXTENDED_FRAME_BOUNDS           = 9,
    DWMWA_HAS_ICONIC_BITMAP               = 10,
    DWMWA_DISALLOW_PEEK                   = 11,
    DWMWA_EXCLUDED_FROM_PEEK              = 12,
    DWMWA_CLOAK                           = 13,
    DWMWA_CLOAKED                         = 14,
    DWMWA_FREEZE_REPRESENTATION           = 15,
    DWMWA_PASSIVE_UPDATE_MODE             = 16,
    DWMWA_USE_HOSTBACKDROPBRUSH           = 17,
    DWMWA_USE_IMMERSIVE_DARK_MODE         = 20,
    DWMWA_WINDOW_CORNER_PREFERENCE        = 33,
    DWMWA_BORDER_COLOR                    = 34,
    DWMWA_CAPTION_COLOR                   = 35,
    DWMWA_TEXT_COLOR                      = 36,
    DWMWA_VISIBLE_FRAME_BORDER_THICKNESS  = 37,
    DWMWA_SYSTEMBACKDROP_TYPE             = 38,
    DWMWA_LAST                            = 39,
    DWMWA_MICA_EFFECT                     = 1029
  }

  #endregion Enums

  #region Интерфейс провайдера подключения к базе данных

  public interface IDBInfoProvider
  {
    TzCommandError GetDBMByClientGuid(Guid clientGuid, out IDBManager dbm);
    int GetClientIDByGuid(Guid clientGuid);
  }

  #endregion Интерфейс провайдера подключения к базе данных

  #region Интерфейс Certificate manager

  public interface ICertificateManager
  {
    bool CanImportCertificate { get; }
    bool AllowEmptyCertificate { get; }
    IWin32Window Owner { get; set; }
    X509CertificateEnum X509CertificateType { get; }
    System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificate(string certThumbprint);
    List<X509Certificate2Data> GetCertificates(bool onlyCompatible);
    bool ImportCertificate(out string certThumbprint);
    bool SetCertificate(bool set, ref string certThumbprint);
    bool SetCertificate(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate);
  }

  #endregion Интерфейс Certificate manager
  #region Интерфейс License data

  public interface ILicenseData
  {
    Guid Id { get; set; }
    byte[] Data { get; set; }
    DateTime ModifyDate { get; set; }
  }

  #endregion Интерфейс License data
  #region Интерфейс License data factory

  public interface ILicenseDataFactory
  {
    ILicenseData CreateLicenseData();
  }
  #endregion Интерфейс License data factory
  #region Интерфейс License data service

  public interface ILicenseDataService
  {
    ILicenseData GetLicenseData();
    void SaveLicenseData(ILicenseData licenseData);
    ILicenseDataFactory GetLicenseDataFactory();
  }

  #endregion Интерфейс License data service
  #region Интерфейс локализуемого элемента

  public interface ILocItem
  {
    int TextID { get; set; }
    string Text { get; set; }
  }

  #endregion Интерфейс локализуемого элемента
  #region Макросы

  /// <summary>
  /// Метод макросов
  /// </summary>
  public interface IMethod
  {
    /// <summary>
    /// Параметры функции
    /// </summary>
    List<object> Variables { get; }
    /// <summary>
    /// Название метода 
    /// </summary>
    string Name { get; }
    /// <summary>
    /// Выполнение метода
    /// </summary>
    /// <param name="parameters"> Свойства входного параметра</param>
    /// <returns></returns>
    object Execute(params object[] parameters);
  }

  #endregion Макросы
}
