using IxtaVik;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalraRex.MasterDB
{
    [Table("Client")]
    public class Client : DBRow
    {
        #region construction

        public Client() : base()
        { }

        public Client(DBRow row) : base(row)
        { }

        public Client(TzDataRow row) : base(row)
        { }

        public override TzDataRow CreateRow ()
        {
            return new TzClientDataRow();
        }
        #endregion

        #region properties

        public override TzFilter UpdFilter
        {
            get
            {
                return base.UpdFilter | TzClientFrnFilter.dbID;
            }
        }

        public override void Import(TzDataRow row, TzFilter filter = null)
        {
            if (filter == null)
                filter = UpdFilter;
            if(!string.IsNullOrEmpty(dbID))
                filter = filter ^ TzClientFilter.clientID ^ TzClientFrnFilter.dbID;
            base.Import(row, filter);
        }

        [Key]
        public Guid GUID
        {
            get { return Row[TzClientFilter.GUID].GuidValue; }
            set { Row[TzClientFilter.GUID].Value = value; }
        }

        [Required]
        [StringLength(256)]
        public string dbID
        {
            get { return Row[TzClientFrnFilter.dbID].StringTrimValue; }
            set { Row[TzClientFrnFilter.dbID].Value = value; }
        }

        /// <summary>
        /// Тип	int
        /// Null-может	NO
        /// Default -
        /// Пояснение - Client-Id, глобальный id для клиента
        /// </summary>
        public int clientID
        {
            get { return Row[TzClientFilter.clientID].IntValue; }
            set { Row[TzClientFilter.clientID].Value = value; }
        }

        /// <summary>
        /// Тип	nvarchar(10)
        /// Null-может	NO
        /// Default -
        /// Пояснение - ID - Kunde
        /// </summary>
        [Required]
        [StringLength(10)]
        public string code
        {
            get { return Row[TzClientFilter.code].StringTrimValue; }
            set { Row[TzClientFilter.code].Value = value; }
        }

        /// <summary>
        /// Тип nvarchar(35)
        /// Null-может	NO
        /// Default -
        /// Пояснение - Name Kunde
        /// </summary>
        [Required]
        [StringLength(35)]
        public string name
        {
            get { return Row[TzClientFilter.name].StringTrimValue; }
            set { Row[TzClientFilter.name].Value = value; }
        }

        /// <summary>
        /// Тип nvarchar(35)
        /// Null-может	NO
        /// Default -
        /// Пояснение - Strasse Kunde
        /// </summary>
        [Required]
        [StringLength(35)]
        public string street
        {
            get { return Row[TzClientFilter.street].StringTrimValue; }
            set { Row[TzClientFilter.street].Value = value; }
        }

        /// <summary>
        /// Тип nvarchar(35)
        /// Null-может	NO
        /// Default -
        /// Пояснение - PLZ Kunde
        /// </summary>
        [Required]
        [StringLength(35)]
        public string zip
        {
            get { return Row[TzClientFilter.zip].StringTrimValue; }
            set { Row[TzClientFilter.zip].Value = value; }
        }

        /// <summary>
        /// Тип nvarchar(22)
        /// Null-может	NO
        /// Default -
        /// Пояснение - Ort Kunde
        /// </summary>
        [Required]
        [StringLength(22)]
        public string city
        {
            get { return Row[TzClientFilter.city].StringTrimValue; }
            set { Row[TzClientFilter.city].Value = value; }
        }

        /// <summary>
        /// Тип nvarchar(22)
        /// Null-может	NO
        /// Default -
        /// Пояснение - Telefon Kunde
        /// </summary>
        [Required]
        [StringLength(22)]
        public string telephone
        {
            get { return Row[TzClientFilter.telephone].StringTrimValue; }
            set { Row[TzClientFilter.telephone].Value = value; }
        }

        [Required]
        [StringLength(22)]
        public string person
        {
            get { return Row[TzClientFilter.person].StringTrimValue; }
            set { Row[TzClientFilter.person].Value = value; }
        }

        [Required]
        [StringLength(1024)]
        public string remarks
        {
            get { return Row[TzClientFilter.remarks].StringTrimValue; }
            set { Row[TzClientFilter.remarks].Value = value; }
        }

        [Required]
        [StringLength(20)]
        public string vatNumber
        {
            get { return Row[TzClientFilter.vatNumber].StringTrimValue; }
            set { Row[TzClientFilter.vatNumber].Value = value; }
        }

        public bool vatRequired
        {
            get { return Row[TzClientFilter.vatRequired].BooleanValue; }
            set { Row[TzClientFilter.vatRequired].Value = value; }
        }

        public bool vatSimplefied
        {
            get { return Row[TzClientFilter.vatSimplefied].BooleanValue; }
            set { Row[TzClientFilter.vatSimplefied].Value = value; }
        }

        public bool vatAgreed
        {
            get { return Row[TzClientFilter.vatAgreed].BooleanValue; }
            set { Row[TzClientFilter.vatAgreed].Value = value; }
        }

        public bool vatPaymentBased
        {
            get { return Row[TzClientFilter.vatPaymentBased].BooleanValue; }
            set { Row[TzClientFilter.vatPaymentBased].Value = value; }
        }

        public bool isTemplate
        {
            get { return Row[TzClientFilter.isTemplate].BooleanValue; }
            set { Row[TzClientFilter.isTemplate].Value = value; }
        }

        public DateTime backupTS
        {
            get { return Row[TzClientFilter.backupTS].DateTimeValue; }
            set { Row[TzClientFilter.backupTS].Value = value; }
        }

        public DateTime lastTimestamp
        {
            get { return Row[TzClientFilter.lastTimestamp].DateTimeValue; }
            set { Row[TzClientFilter.lastTimestamp].Value = value; }
        }

        public bool isKCSwissRounded
        {
            get { return Row[TzClientFilter.isKCSwissRounded].BooleanValue; }
            set { Row[TzClientFilter.isKCSwissRounded].Value = value; }
        }

        public bool isVATSwissRounded
        {
            get { return Row[TzClientFilter.isVATSwissRounded].BooleanValue; }
            set { Row[TzClientFilter.isVATSwissRounded].Value = value; }
        }

        public bool isDiscountSwissRounded
        {
            get { return Row[TzClientFilter.isDiscountSwissRounded].BooleanValue; }
            set { Row[TzClientFilter.isDiscountSwissRounded].Value = value; }
        }

        /// <summary>
        /// 
        /// Тип	nvarchar(128)
        /// Null-может	NO
        /// Default -
        /// Пояснение - Номер версии из давнего МФ, может стоит вынести отсюда
        /// </summary>
        [Required]
        [StringLength(128)]
        public string version
        {
            get { return Row[TzClientFilter.version].StringTrimValue; }
            set { Row[TzClientFilter.version].Value = value; }
        }

        /// <summary>
        /// запасное поле
        /// Тип	int
        /// Null-может	NO
        /// Default -
        /// Пояснение - Хотя комментарии к этому полю у меня такие:
        /// "'-2: delete user;(submasteruser only)'
        /// '-1: delete user;(systeminternal)'
        /// '0: active user'
        /// '1: deactive user'"
        /// </summary>
        public int userFID
        {
            get { return Row[TzClientFilter.userFID].IntValue; }
            set { Row[TzClientFilter.userFID].Value = value; }
        }

        /// <summary>
        /// 
        /// Тип	datetime
        /// Null-может	NO
        /// Default -
        /// Пояснение -  дата последнего изменения сервера. 0.25 создали это вроде как для бэкапа на случай если не работает xml (таблицы остались)
        /// </summary>
        public DateTime modifyDate
        {
            get { return Row[TzClientFilter.modifyDate].DateTimeValue; }
            set { Row[TzClientFilter.modifyDate].Value = value; }
        }

        public int xmlBackupState
        {
            get { return Row[TzClientFilter.xmlBackupState].IntValue; }
            set { Row[TzClientFilter.xmlBackupState].Value = value; }
        }

        /// <summary>
        /// 
        /// Тип	datetime
        /// Null-может	NO
        /// Default -
        /// Пояснение -  Время создания? 
        /// </summary>
        public DateTime creationDate
        {
            get { return Row[TzClientFilter.creationDate].DateTimeValue; }
            set { Row[TzClientFilter.creationDate].Value = value; }
        }

        /// <summary>
        /// 
        /// Тип	nvarchar(128)
        /// Null-может	NO
        /// Default -
        /// Пояснение -  Тоже номер версии но из mftransfer, 1.0 имею в виду, предполагаю что только здесь указываются номер релиза, во всех остальных по сути номер API
        /// </summary>
        [Required]
        [StringLength(128)]
        public string buildNumber
        {
            get { return Row[TzClientFilter.buildNumber].StringTrimValue; }
            set { Row[TzClientFilter.buildNumber].Value = value; }
        }

        /// <summary>
        /// 
        /// Тип	nvarchar(128)
        /// Null-может	NO
        /// Default -
        /// Пояснение -   -	Добавлено согласно ТЗ
        /// </summary>
        [Required]
        [StringLength(128)]
        public string verificationVersion
        {
            get { return Row[TzClientFilter.verificationVersion].StringTrimValue; }
            set { Row[TzClientFilter.verificationVersion].Value = value; }
        }

        /// <summary>
        /// 
        /// Тип	nvarchar(35)
        /// Null-может	NO
        /// Default -
        /// Пояснение -   -	Добавлено согласно ТЗ
        /// </summary>
        [Required]
        [StringLength(35)]
        public string tag
        {
            get { return Row[TzClientFilter.tag].StringTrimValue; }
            set { Row[TzClientFilter.tag].Value = value; }
        }

        /// <summary>
        /// применять свободные номера инвойсов для типа "invoice" 
        /// Тип	bit
        /// Null-может	NO
        /// Default -
        /// Пояснение - 
        /// </summary>
        public bool incSalesInvFreeNum
        {
            get { return Row[TzClientFilter.incSalesInvFreeNum].BooleanValue; }
            set { Row[TzClientFilter.incSalesInvFreeNum].Value = value; }
        }

        /// <summary>
        /// применять свободные номера инвойсов для типа "reception"
        /// Тип	bit
        /// Null-может	NO
        /// Default -
        /// Пояснение - 
        /// </summary>
        public bool incPurchaseInvFreeNum
        {
            get { return Row[TzClientFilter.incPurchaseInvFreeNum].BooleanValue; }
            set { Row[TzClientFilter.incPurchaseInvFreeNum].Value = value; }
        }

        /// <summary>
        /// пароль для QR скана и для Мобильного приложения 
        /// Тип	nvarchar(32)
        /// Null-может	NO
        /// Default -
        /// Пояснение - 
        /// </summary>
        [Required]
        [StringLength(32)]
        public string passKey
        {
            get { return Row[TzClientFilter.passKey].StringTrimValue; }
            set { Row[TzClientFilter.passKey].Value = value; }
        }

        /// <summary>
        /// использовать passKey в параметрах API
        /// Тип	bit
        /// Null-может	NO
        /// Default -
        /// Пояснение - 
        /// </summary>
        public bool usePassInAPI
        {
            get { return Row[TzClientFilter.usePassInAPI].BooleanValue; }
            set { Row[TzClientFilter.usePassInAPI].Value = value; }
        }

        /// <summary>
        /// по умолчанию last transaction показывают 3: invoice, quotation, delivery, 
        /// при отмеченн true - доавбляет - reception, invReception, collective offer
        /// Тип	bit
        /// Null-может	NO
        /// Default -
        /// Пояснение - 
        /// </summary>
        public bool showAllLastTransaction
        {
            get { return Row[TzClientFilter.showAllLastTransaction].BooleanValue; }
            set { Row[TzClientFilter.showAllLastTransaction].Value = value; }
        }

        /// <summary>
        /// автоматически создавать principal інвойс после прибытия товара на франчайзи
        /// Тип	bit
        /// Null-может	NO
        /// Default -
        /// Пояснение - 
        /// </summary>
        public bool autoCreateCCPosting
        {
            get { return Row[TzClientFilter.autoCreateCCPosting].BooleanValue; }
            set { Row[TzClientFilter.autoCreateCCPosting].Value = value; }
        }

        /// <summary>
        /// в Хендбейз таблица dmsProvider - 0 - не используется, 1 - MFaaP, 2 - Docuware
        /// Тип	int
        /// Null-может	NO
        /// Default -
        /// Пояснение - 
        /// </summary>
        public int dmsProvider
        {
            get { return Row[TzClientFilter.dmsProvider].IntValue; }
            set { Row[TzClientFilter.dmsProvider].Value = value; }
        }

        /// <summary>
        /// разрешить проводки/корректировки когда ФГ закрыт
        /// Тип	bit
        /// Null-может	NO
        /// Default -
        /// Пояснение - 
        /// </summary>
        public bool allowBookClosedFY
        {
            get { return Row[TzClientFilter.allowBookClosedFY].BooleanValue; }
            set { Row[TzClientFilter.allowBookClosedFY].Value = value; }
        }


        #endregion

    }

}
