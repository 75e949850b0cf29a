using System;

namespace IxtaVik {
    // Filter-Enums der Tabellen, auf die TzTable verweist (Felder und Fremdfelder).

    [TzSetupTable(TzTable.AccountArea)]
    public enum TzAccountAreaFrnFilter {
    }

    [TzSetupTable(TzTable.AutoText)]
    public enum TzAutoTextFrnFilter {
    }

    [TzSetupTable(TzTable.COATreeView)]
    public enum TzCOATreeViewFrnFilter {
        originalCode,
        // Name des Kontobereichs (TzAccountFrnFilter.accAreaName, Prüffeld beim Import der Konten)
        [TzReference("accAreaName", TzCOATreeViewFilter.accAreaFID, TzAccountAreaFilter.name)]
        accAreaName,
        // Salden des Kontenplan-Baums (C_LOAD_AND_FILL_COA_TREE_VIEW), keine Spalten der Tabelle
        [TzField("balance", TzFieldType.Decimal0, false)]
        balance,
        [TzField("balanceCF", TzFieldType.Decimal0, false)]
        balanceCF,
        [TzField("balanceOrNominal", TzFieldType.False, false)]
        balanceOrNominal,
        [TzField("budget", TzFieldType.Decimal0, false)]
        budget,
        [TzField("defBudget", TzFieldType.Decimal0, false)]
        defBudget,
        [TzField("unsignedBalance", TzFieldType.Decimal0, false)]
        unsignedBalance,
        [TzField("unsignedPrevBalance", TzFieldType.Decimal0, false)]
        unsignedPrevBalance,
        // Mandant über den Kontenplan (TzAccountFrnFilter.clientFID, TzBalanceRecalculator)
        [TzReference("clientFID", TzCOATreeViewFilter.coaFID, TzCOAFilter.clientFID)]
        clientFID,
        clientGUID,
        // Knoten im Hauptkontenplan (TzCOAAccountValidationInfoAttribute: der Knoten, den die Prüfung zu einem neuen Konto anlegt)
        [TzReference("isMaster", TzCOATreeViewFilter.coaFID, TzCOAFilter.isMaster)]
        isMaster,
        capitalPartnerFID,
        privatePartnerFID,
        depreciationFID,
        interestFID,
        liquidityGroupFID,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientID = clientFID,
        Client = clientFID,
        ClientFID = clientFID,
        CompanyFID = clientFID,
        BalanceOrNominal = balanceOrNominal,
        tCOATreeViewCls = clientFID,
        Balance = balance,
        BalanceCF = balanceCF,
        COATreeViewClientID = clientFID,
        CapitalPartnerFID = capitalPartnerFID,
        CapitalPartnerGroup = capitalPartnerFID,
        ClID = clientFID,
        ClientId = clientFID,
        DepreciationGroup = depreciationFID,
        FailedCodeID = originalCode,
        InterestGroup = interestFID,
        LiquidityGroup = liquidityGroupFID,
        OldCode = originalCode,
        PrivatePartnerFID = privatePartnerFID,
        PrivatePartnerGroup = privatePartnerFID,
        agencyFID = clientFID,
        clientNr = clientFID,
        #endregion

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        // ohne Gegenstück in Obbenix (neue Bedeutung): neue Werte nach dem letzten
        // Kontotyp des Kontos eines Knotens: Spalte accTypeFID, die CMD_COA_TREEVIEWS_GET (009 CoaTreeViewManager.View) anfügt
        [TzField("accTypeFID", TzFieldType.Integer1m, false)]
        AccountType = liquidityGroupFID + 1,
        // Gruppencode eines Knotens beim Abacus-Import (015 TzAbacusCSVParser, Feld 8 der Zeile; keine Spalte der Tabelle)
        [TzField("coaType", TzFieldType.String, 0, 64, false)]
        COAType = liquidityGroupFID + 2,
        // Knoten, den der Abacus-Import beim Aufbau des Baums weglässt (015 TzAbacusCSVParser.FillTree; keine Spalte der Tabelle)
        [TzField("skip", TzFieldType.False, false)]
        skip = liquidityGroupFID + 3,
        #endregion
        // Konto eines Knotens inaktiv: Spalte isInactiv von CMD_COA_TREEVIEWS_GET (015 TzCOATreeView färbt rot)
        [TzField("isInactiv", TzFieldType.False, false)]
        IsInactiv = liquidityGroupFID + 4,
        // Fehlerstufe eines Knotens (1 Warnung, 2 Fehler), wenn die Antwort die Tabelle COATreeViewErrors enthält
        [TzField("errors", TzFieldType.Integer0, false)]
        Errors = liquidityGroupFID + 5,
        // Konto eines Knotens hat ein Spiegelkonto (015 TreeItem.HasMirror wählt damit das Bild des Knotens); keine Spalte
        [TzField("hasMirror", TzFieldType.False, false)]
        hasMirror = liquidityGroupFID + 6,
        // was der Editor des Kontenplan-Elements (015 TzCOAElementEditor.SaveData) mitschickt: der Knoten, sein neues
        // Elternelement, die Art des Einfügens; dazu der Benutzer der letzten Änderung (keine Spalten)
        [TzField("coaTreeViewID_Src", TzFieldType.Integer1m, false)]
        coaTreeViewID_Src = liquidityGroupFID + 7,
        [TzField("coaTreeViewID_Dst", TzFieldType.Integer1m, false)]
        coaTreeViewID_Dst = liquidityGroupFID + 8,
        [TzField("action", TzFieldType.False, false)]
        action = liquidityGroupFID + 9,
        [TzField("modifyUserName", TzFieldType.String, 0, 64, false)]
        modifyUserName = liquidityGroupFID + 10,
        Filter_coaTreeViewID_Src = coaTreeViewID_Src,
        Filter_coaTreeViewID_Dst = coaTreeViewID_Dst,
        Filter_modifyUserName = modifyUserName,
        // der Kontenplan des Knotens (die Verweise über coaFID); coaFID selbst gehört zu den Feldern der Tabelle
        Filter_coaFID = clientFID,
        // Kontenplan-Baum (015): Bilanz (true) oder Erfolgsrechnung des Kontobereichs, gegen den Kontotyp geprüft
        Sign = balanceOrNominal,
        // Name, unter dem der Kontenplan-Baum (015) den Vorjahressaldo auf Null prüft
        BalancePY = unsignedPrevBalance,
        // Jahresrechnung (015 TzFinancialStatementControl): Saldo des Elements
        BalanceAmountCalculatedInBalanceCurrencyOfSelectedBooksCalculated = balance,
        // Bilanz (015 TzBalanceSheet): Konto des Knotens inaktiv (rot, ausgeblendet ohne "inaktive Konten zeigen")
        ClosedInactive = IsInactiv,
    }

    [TzSetupTable(TzTable.COATreeViewState)]
    public enum TzCOATreeViewStateFilter {
        [TzField("coaStateID", TzFieldType.Integer1m)]
        coaStateID,
        [TzField("coaTreeViewFID", TzFieldType.Integer1m)]
        coaTreeViewFID,
        [TzField("coaViewFID", TzFieldType.Integer1m)]
        [TzJoin(TzCOAViewFilter.coaViewID)]
        coaViewFID,
        [TzField("isExpanded", TzFieldType.False)]
        isExpanded,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        COATreeViewID = coaTreeViewFID,
        COAViewID = coaViewFID,
        COA_ViewID = coaViewFID,
        ViewID = coaViewFID,
        Rowguid = coaStateID,
        COAViewFID = coaViewFID,
        ID = coaStateID,
        COATreeViewStateTreeViewID = coaTreeViewFID,
        IsExpanded = isExpanded,
        flCOATREEVIEW_ID = coaTreeViewFID,
        flCOAVIEW_ID = coaViewFID,
        flSTATE = isExpanded,
        #endregion
        // Namen, unter denen der Kontenplan-Baum (015 TzCOATreeView) die Werte verwendet
        CoaTreeViewFID = coaTreeViewFID,
        State = isExpanded,
    }

    [TzSetupTable(TzTable.COATreeViewState)]
    public enum TzCOATreeViewStateFrnFilter {
        // Mandant über die Ansicht und ihren Kontenplan (009 DeleteClient löscht damit die Zustände des Mandanten)
        [TzReference("clientFID", TzCOATreeViewStateFilter.coaViewFID, TzCOAViewFrnFilter.clientFID)]
        clientFID,
        ClientFID = clientFID,
    }

    [TzSetupTable(TzTable.COAView)]
    public enum TzCOAViewFilter {
        [TzField("coaViewID", TzFieldType.Integer1m)]
        coaViewID,
        [TzField("coaFID", TzFieldType.Integer1m)]
        [TzJoin(TzCOAFilter.coaID)]
        coaFID,
        [TzField("name", TzFieldType.String, 1, 100)]
        name,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        COA_ID = coaFID,
        ID = coaViewID,
        COAViewCOAID = coaFID,
        COAFID = coaFID,
        ViewName = name,
        ContentNodeID = coaViewID,
        Rowguid = coaViewID,
        #endregion
        // Name, unter dem der Kontenplan-Baum (015 TzCOATree) die Ansicht umbenennt
        Name = name,
    }

    [TzSetupTable(TzTable.COAView)]
    public enum TzCOAViewFrnFilter {
        // Mandant über den Kontenplan der Ansicht (009 DeleteClient löscht damit die Ansichten des Mandanten)
        [TzReference("clientFID", TzCOAViewFilter.coaFID, TzCOAFilter.clientFID)]
        clientFID,
        ClientFID = clientFID,
    }

    [TzSetupTable(TzTable.CamtReport)]
    public enum TzCamtReportFilter {
        [TzField("camtReportID", TzFieldType.Integer1m)]
        camtReportID,
        [TzField("clientFID", TzFieldType.Integer1m)]
        clientFID,
        [TzField("type", TzFieldType.Integer0)]
        type,
        [TzField("iban", TzFieldType.String, 0, 34)]
        iban,
        [TzField("accNumber", TzFieldType.String, 0, 50)]
        accNumber,
        [TzField("dateFrom", TzFieldType.DateMin)]
        dateFrom,
        [TzField("dateUntil", TzFieldType.DateMax)]
        dateUntil,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        AccNumber = accNumber,
        CamtReportFID = camtReportID,
        ClientFID = clientFID,
        DateFrom = dateFrom,
        DateUntil = dateUntil,
        IBAN = iban,
        Type = type,
        #endregion
    }

    [TzSetupTable(TzTable.CamtReport)]
    public enum TzCamtReportFrnFilter {
        content,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        Content = content,
        #endregion
    }

    [TzSetupTable(TzTable.DBInfo)]
    public enum TzDBInfoFrnFilter {
    }

    [TzSetupTable(TzTable.DefaultText)]
    public enum TzDefaultTextFrnFilter {
    }

    [TzSetupTable(TzTable.Depreciation)]
    public enum TzDepreciationFrnFilter {
    }

    [TzSetupTable(TzTable.ESRDetail)]
    public enum TzESRDetailFrnFilter {
    }

    [TzSetupTable(TzTable.FRTree)]
    public enum TzFRTreeFrnFilter {
    }

    [TzSetupTable(TzTable.Files)]
    public enum TzFilesFrnFilter {
    }

    [TzSetupTable(TzTable.Interest)]
    public enum TzInterestFrnFilter {
    }

    [TzSetupTable(TzTable.LocLanguage)]
    public enum TzLocLanguageFrnFilter {
    }

    [TzSetupTable(TzTable.Localization)]
    public enum TzLocalizationFrnFilter {
    }

    [TzSetupTable(TzTable.MandaLink)]
    public enum TzMandaLinkFrnFilter {
    }

    [TzSetupTable(TzTable.OrderField)]
    public enum TzOrderFieldFrnFilter {
    }

    [TzSetupTable(TzTable.Partner)]
    public enum TzPartnerFrnFilter {
    }

    [TzSetupTable(TzTable.PersonRole)]
    public enum TzPersonRoleFrnFilter {
    }

    [TzSetupTable(TzTable.ReminderFee)]
    public enum TzReminderFeeFrnFilter {
    }

    [TzSetupTable(TzTable.ReportCollection)]
    public enum TzReportCollectionFrnFilter {
    }

    [TzSetupTable(TzTable.ReportType)]
    public enum TzReportTypeFrnFilter {
    }

    [TzSetupTable(TzTable.Template)]
    public enum TzTemplateFrnFilter {
    }

    [TzSetupTable(TzTable.TemplateSettings)]
    public enum TzTemplateSettingsFrnFilter {
    }

    [TzSetupTable(TzTable.VATGroup)]
    public enum TzVATGroupFrnFilter {
    }

    [TzSetupTable(TzTable.ZipCode)]
    public enum TzZipCodeFrnFilter {
    }

    [TzSetupTable(TzTable.BankConnection)]
    public enum BankConnectionFrnFilter {
    }
}
