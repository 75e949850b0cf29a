namespace IxtaVik
{
    #region TzLicenseStatus

    ///<summary>Host status </summary>
    public enum TzLicenseStatus
    {
        Demo = 0,
        Normal,
        Emergency = 3,
        OK = Normal,
        Licensed = Normal,
        // ungültige Lizenz: sperrt auch das Basispaket (TzBaseLicenseAccessModule); eigener Wert, im Demo-Modus
        // bleibt das Basispaket offen (das Hauptfenster bietet "Switch to Demo Mode" an und zeigt "Demo mode")
        NOT_VALID = 4,
        // keine Lizenz gelesen (022 TzTempDownloadingAction über TzLicenseServer.Status)
        Empty = 2,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Activated = Normal,
        // Name, unter dem das Hauptfenster (015 TzClientUI) den Demomodus prüft
        DEMO = Demo,
        // Name, unter dem das Hauptfenster (015) eine gültige Lizenz prüft (Wechsel in den Demomodus anbieten)
        PERSONAL = Normal,
    }
    #endregion

    ///<summary>Not setUp properties </summary>
    public enum TzLicenseRole
    {
        Normal=0,
        Mobility,
    }

    #region TzLicenseProtectResult

    public enum TzLicenseProtectResult
    {
        [TzCommandError(TzCommandError.OK)]
        OK,
        [TzCommandError(TzCommandError.LICENSE_NO_LICENSE, true)]
        NotLicensed,
        [TzCommandError(TzCommandError.LICENSE_WRONG_INSTALLATION_CODE)]
        WrongInstallationCode,
        [TzCommandError(TzCommandError.LICENSE_WRONG_INSTALLATION_NODE)]
        WrongInstallationNode,
        [TzCommandError(TzCommandError.LICENSE_WRONG_PRODUCT_NODE)]
        WrongProductGroupNode,
        [TzCommandError(TzCommandError.LICENSE_EMERGENCY_DATE_EXPIERED)]
        EmergencyDateExpiered,
        [TzCommandError(TzCommandError.LICENSE_GLOBAL_RESTRICTION_COUNT_CHECK)]
        RestrictionAmount,
        [TzCommandError(TzCommandError.LICENSE_CANT_START_NETWORK_SERVER)]
        MobilityLicense,
        [TzCommandError(TzCommandError.LICENSE_MOBILE_SYNC_DATE_EXPIERED)]
        MobilitySyncDateExpiered,
        [TzCommandError(TzCommandError.LICENSE_MOBILE_USER_RESTRICTION_COUNT)]
        MobilityUserRestrictionCount,
        [TzCommandError(TzCommandError.LICENSE_ALREADY_USED_BY_ANOTHER_UUL)]
        LicenseAlreadyUsedByAnotherUUL,
        [TzCommandError(TzCommandError.LICENSE_UUL_EMPTY)]
        LicenseUULEmpty,
        [TzCommandError(TzCommandError.LICENSE_UUL_SAME_INSTALL_KEY)]
        LicenseUULSameInstallKey,
        [TzCommandError(TzCommandError.LICENSE_COMPANY_LICENSE_KEY_DUPLICATED)]
        LicenseCodeDuplication,
        [TzCommandError(TzCommandError.LICENSE_EXPIRED)]
        LicenseExpired,
        [TzCommandError(TzCommandError.LICENSE_SERVER_INSTANCE_LICENSE_KEY_DUPLICATED)]
        LicenseCodeDuplicationInServerInstances,
        [TzCommandError(TzCommandError.LICENSE_GLOBAL_CLIENT_RESTRICTION_COUNT_CHECK)]
        ClientRestrictionAmount,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        NoError = OK,
        AccountCountError = RestrictionAmount,
        Error_LicenseCheckSetFalse = LicenseCodeDuplication,
        Error_LicenseCheckSetFalsePerClient = LicenseCodeDuplicationInServerInstances,
    }    
    #endregion

    #region TzLicenseType
    ///<summary>License type</summary>
    public enum TzLicenseType
    {
        Normal = 100,
        Rental = 200,
        Demo = 300,
        // Lizenz ohne Typangabe (TzServerLicenseInstance.LicenseType): Testlizenz, läuft ab wie Demo
        Test = Demo,
   }
    #endregion

    #region EnumLicenseGroup
    ///<summary>
    ///The Product group node has a hierarchical structure. 
    ///The mask in the table is read from left to right and can therefore also be used to check membership of a lower-level section. 
    ///For example, if the group with the key 1020 is available, the group has access to all available defined sub-groups (1021, 1022, 1023). 
    ///The branch in the Product group node is selected by the license.
    ///So, special allication is made
    ///</summary>
    public enum TzLicenseGroupType
    {
        [TzLicenseGroup(true, TzLicenseGroupType.NONE)]
        NONE,

        [TzLicenseGroup(true, TzLicenseGroupType.Misc)]
        Misc,

        [TzLicenseGroup(true, TzLicenseGroupType.MasterData)]
        MasterData,

        [TzLicenseGroup(true, TzLicenseGroupType.COA)]
        COA,

        [TzLicenseGroup(true, TzLicenseGroupType.Client)]
        Client,

        [TzLicenseGroup(true, TzLicenseGroupType.PartyAddress)]
        PartyAddress,

        [TzLicenseGroup(true, TzLicenseGroupType.GenerealLedger)]
        GenerealLedger,

        [TzLicenseGroup("3000", TzLicenseGroupType.Receivables)]
        Receivables,

        [TzLicenseGroup("2000", TzLicenseGroupType.Payables)]
        Payables,

        [TzLicenseGroup("1010", TzLicenseGroupType.Budgeting)]
        Budgeting,

        [TzLicenseGroup("1060", TzLicenseGroupType.ReportingSystem)]
        ReportingSystem,

        [TzLicenseGroup("1070", TzLicenseGroupType.Consolidation)]
        Consolidation,

        // an keine Lizenzgruppe gebunden; eigener Wert, da TzLicenseInstance je Wert eine Lizenzgruppe führt
        [TzLicenseGroup(true, TzLicenseGroupType.All)]
        All,
        // Namen, unter denen das Hauptfenster und die Stammdatenseite (015) die Lizenzgruppe angeben
        GeneralLedger = GenerealLedger,
        Budget = Budgeting,
        General = MasterData,
        // Namen der Buchungsvorlagen (015 TzFormTemplate): Vorlagen gehören zum Hauptbuch
        Template = GenerealLedger,
        // Namen der Belegarten des Buchungsfensters (015 ObbenixTransactionType): Buchungen des Hauptbuchs
        Administrative = GenerealLedger,
    }
    #endregion 
}
