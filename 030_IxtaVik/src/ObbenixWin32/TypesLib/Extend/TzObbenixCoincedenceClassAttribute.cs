/*==============================================================================*/
/**
  @file     TzObbenixCoincedenceClassAttribute.cs
  @brief    Расширение и утилита к IxtaVik - механизм поиска дубликатов записей в БД по совокупности значений полей записи

*/
/*==============================================================================*/

namespace IxtaVik
{

#region Класы coincedence классов

/// <summary>
/// Класс атрибута поля, участвующего в поиске совпадающих (дублирующихся) строк
/// </summary>
public class TzCoincedenceFieldAttribute : System.Attribute
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public TzCoincedenceFieldAttribute() : base ()
    {
    }
}

/// <summary>
/// Класс атрибута таблицы, содержащей механизм поиска совпадающих (дублирующихся) строк в данной таблице
/// по назначенному для поиска фильтру совпадений
/// </summary>
public class TzCoincedenceClassAttribute : System.Attribute
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public TzCoincedenceClassAttribute() : base ()
    {
    }

    /// <summary>
    /// Проверяет наличие совпадений с указанной строкой таблицы
    /// </summary>
    /// <param name="dbm">Менеджер данных</param>
    /// <param name="row">Строка</param>
    /// <param name="dt">Совпадающие страки</param>
    /// <returns>Код ошибки</returns>
    public virtual TzCommandError CheckCoincedence(IDBManager dbm, TzDataRow row, out System.Data.DataTable dt)
    {
        // Starts from the table's own coincidence filter. Subclasses adjust it in
        // OnCheckCoincedence.
        TzFilter flt = new TzFilter(row.TableInfo.FilterCoincedence);
        return OnCheckCoincedence(dbm, row, out dt, flt);
    }
    /// <summary>
    /// Проверяет наличие совпадений с указанной строкой таблицы с указанием конкретного фильтра совпадений
    /// </summary>
    /// <param name="dbm">Менеджер данных</param>
    /// <param name="row">Строка</param>
    /// <param name="dt">Совпадающие страки</param>
    /// <param name="coincedenceFilter">Фильтр поиска совпадающих строк</param>
    /// <returns>Код ошибки</returns>
    protected virtual TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out System.Data.DataTable dt, TzFilter coincedenceFilter)
    {
        TzCommandError err = TzCommandError.OK;

        // The row and the select-all filter are set before ProcessingDBManager, so overrides can
        // add an order on top. These settings stay on dbm after the call.
        dbm.DataRow = row;
        dbm.SelFlt = dbm.SelFlt.All;
        ProcessingDBManager(dbm);

        // dt comes only from this call. Callers should check err before using dt.
        err = dbm.dbCheckCoincidence(out dt, coincedenceFilter);

        return err;
    }
    /// <summary>
    /// Механизм обработки запроса совпадений
    /// </summary>
    /// <param name="dbm"></param>
    protected virtual void ProcessingDBManager(IDBManager dbm)
    {
    }
}
/// <summary>
/// Класс атрибута таблицы "TzCOA", содержащей механизм поиска совпадающих (дублирующихся) строк в данной таблице
/// по назначенному для поиска фильтру совпадений
/// </summary>
public class TzCOACoincedenceClassAttribute : TzCoincedenceClassAttribute
{
    /// <summary>
    /// Механизм обработки запроса совпадений для таблицы TzCOA
    /// </summary>
    /// <param name="dbm"></param>
    /// <param name="row"></param>
    /// <param name="dt"></param>
    /// <param name="coincedenceFilter"></param>
    /// <returns></returns>
    protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out System.Data.DataTable dt, TzFilter coincedenceFilter)
    {
        if (row[TzCOAFilter.isMaster].BooleanValue) // Для мастер-строки не проверяем на совпадение имени, т.к. в Diba фильтруют по name=''
            coincedenceFilter ^= TzCOAFilter.name;
        return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
    }
}
/// <summary>
/// Класс атрибута таблицы "TzCOATreeView", содержащей механизм поиска совпадающих (дублирующихся) строк в данной таблице
/// по назначенному для поиска фильтру совпадений
/// </summary>
public class TzCoaTreeViewCoincedenceClassAttribute : TzCoincedenceClassAttribute
{
    /// <summary>
    /// Механизм обработки запроса совпадений для таблицы TzCOATreeView
    /// </summary>
    /// <param name="dbm"></param>
    /// <param name="row"></param>
    /// <param name="dt"></param>
    /// <param name="coincedenceFilter"></param>
    /// <returns></returns>
    protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out System.Data.DataTable dt, TzFilter coincedenceFilter)
    {
        // Account changes the filter by accAreaFID and name. The group-like types change it by
        // name only. Result, Comment and any other type keep it unchanged.
        switch ((TzTreeItemType)row[TzCOATreeViewFilter.type].IntValue)
        {
            case TzTreeItemType.Account:
                coincedenceFilter ^= TzFilter.EmptyFilter | TzCOATreeViewFilter.accAreaFID | TzCOATreeViewFilter.name; // [CRM-4348] для счета форму строчки в бд модифицируют / в дико проверяют по имени
                break;
            case TzTreeItemType.AccountGroup:
            case TzTreeItemType.Counter:
            case TzTreeItemType.AccountMirror:
            case TzTreeItemType.AccountCopy:
                coincedenceFilter ^= TzFilter.EmptyFilter | TzCOATreeViewFilter.name; // Элементы групп могут иметь одинаковые имена. в Diba проверяют совпадение по name дополнительно
                break;
            case TzTreeItemType.Result:
            case TzTreeItemType.Comment:
                break;
        }
        return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
    }
}

/// <summary>
/// Класс атрибута таблицы "TzAccountArea", содержащей механизм поиска совпадающих (дублирующихся) строк в данной таблице
/// по назначенному для поиска фильтру совпадений
/// </summary>
public class TzAccountAreaCoincedenceClassAttribute : TzCoincedenceClassAttribute
{
    /// <summary>
    /// Механизм обработки запроса совпадений для таблицы TzAccountArea
    /// </summary>
    /// <param name="dbm"></param>
    /// <param name="row"></param>
    /// <param name="dt"></param>
    /// <param name="coincedenceFilter"></param>
    /// <returns></returns>
    protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out System.Data.DataTable dt, TzFilter coincedenceFilter)
    {
        // Exactly one field changes the filter: name when the name is null or empty, otherwise
        // balanceOrNominal.
        if (string.IsNullOrEmpty(row[TzAccountAreaFilter.name].StringValue))
            coincedenceFilter ^= TzAccountAreaFilter.name; // Диба ищет дубликат только по имени
        else
            coincedenceFilter ^= TzAccountAreaFilter.balanceOrNominal; // CRM-3045: иногда изменяли счет вот случая, что "б/н" равен "н/б". и это НЕ сознательно
        return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
    }
}
/// <summary>
/// Класс атрибута таблицы "TzParty", содержащей механизм поиска совпадающих (дублирующихся) строк в данной таблице
/// по назначенному для поиска фильтру совпадений
/// </summary>
public class TzPartyCoincedenceClassAttribute : TzCoincedenceClassAttribute
{
    /// <summary>
    /// Механизм обработки запроса совпадений для таблицы TzParty
    /// </summary>
    /// <param name="dbm"></param>
    /// <param name="row"></param>
    /// <param name="dt"></param>
    /// <param name="coincedenceFilter"></param>
    /// <returns></returns>
    protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out System.Data.DataTable dt, TzFilter coincedenceFilter)
    {
        // A positive partyNum wins and freePartyNum changes the filter. Only when partyNum is zero
        // or less and freePartyNum has non-blank text does partyNum change it. With both empty the
        // filter stays as is.
        if (row[TzPartyFilter.partyNum].IntValue > 0)
            coincedenceFilter ^= TzPartyFilter.freePartyNum;
        else if (row[TzPartyFilter.freePartyNum].StringTrimValue.Length > 0)
            coincedenceFilter ^= TzPartyFilter.partyNum;

        return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
    }
}
/// <summary>
/// Класс атрибута таблицы "TzDebtor", содержащей механизм поиска совпадающих (дублирующихся) строк в данной таблице
/// по назначенному для поиска фильтру совпадений
/// </summary>
public class TzDebtorCoincedenceClassAttribute : TzCoincedenceClassAttribute
{
    /// <summary>
    /// Механизм обработки запроса совпадений для таблицы TzDebtor
    /// </summary>
    /// <param name="dbm"></param>
    protected override void ProcessingDBManager(IDBManager dbm)
    {
        base.ProcessingDBManager(dbm);
        // Duplicates come back newest-modified first.
        dbm.Order.Add(TzDebtorFilter.modifyDate, SortOrder.Descending);
    }
}
/// <summary>
/// Класс атрибута таблицы "TzCreditor", содержащей механизм поиска совпадающих (дублирующихся) строк в данной таблице
/// по назначенному для поиска фильтру совпадений
/// </summary>
public class TzCreditorCoincedenceClassAttribute : TzCoincedenceClassAttribute
{
    /// <summary>
    /// Механизм обработки запроса совпадений для таблицы TzCreditor
    /// </summary>
    /// <param name="dbm"></param>
    protected override void ProcessingDBManager(IDBManager dbm)
    {
        base.ProcessingDBManager(dbm);
        dbm.Order.Add(TzCreditorFilter.modifyDate, SortOrder.Descending);
    }
}
/// <summary>
/// Класс атрибута таблицы "TzPerson", содержащей механизм поиска совпадающих (дублирующихся) строк в данной таблице
/// по назначенному для поиска фильтру совпадений
/// </summary>
public class TzPersonCoincedenceClassAttribute : TzCoincedenceClassAttribute
{
    /// <summary>
    /// Механизм обработки запроса совпадений для таблицы TzPerson
    /// </summary>
    /// <param name="dbm"></param>
    protected override void ProcessingDBManager(IDBManager dbm)
    {
        base.ProcessingDBManager(dbm);
        // Duplicates come back highest personID first.
        dbm.Order.Add(TzPersonFilter.personID, SortOrder.Descending);
    }
}
/// <summary>
/// Класс атрибута таблицы "TzPayMethod", содержащей механизм поиска совпадающих (дублирующихся) строк в данной таблице
/// по назначенному для поиска фильтру совпадений
/// </summary>
public class TzPayMethodCoincedenceClassAttribute : TzCoincedenceClassAttribute
{
    /// <summary>
    /// Механизм обработки запроса совпадений для таблицы TzPayMethod
    /// </summary>
    /// <param name="dbm"></param>
    /// <param name="row"></param>
    /// <param name="dt"></param>
    /// <param name="coincedenceFilter"></param>
    /// <returns></returns>
    protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out System.Data.DataTable dt, TzFilter coincedenceFilter)
    {
        // The two checks are independent, so one row can change the filter by both payTypeFID and
        // dateOfSigning.
        if (row[TzPayMethodFilter.payTypeFID].IntValue <= 0)
            coincedenceFilter ^= TzPayMethodFilter.payTypeFID;
        // dateOfSigning changes the filter unless the pay type is PayOrder or PayCash.
        if ((row[TzPayMethodFilter.payTypeFID].IntValue != (int)TzPayMethodPayType.PayOrder) && (row[TzPayMethodFilter.payTypeFID].IntValue != (int)TzPayMethodPayType.PayCash)) // диба в этих случаях не проверяет
            coincedenceFilter ^= TzPayMethodFilter.dateOfSigning;

        return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
    }
    /// <summary>
    /// Механизм обработки запроса совпадений для таблицы TzPayMethod
    /// </summary>
    /// <param name="dbm"></param>
    protected override void ProcessingDBManager(IDBManager dbm)
    {
        base.ProcessingDBManager(dbm);
        // Duplicates come back highest payMethodID first.
        dbm.Order.Add(TzPayMethodFilter.payMethodID, SortOrder.Descending);
    }
}
/// <summary>
/// Класс атрибута таблицы "TzInvoice", содержащей механизм поиска совпадающих (дублирующихся) строк в данной таблице
/// по назначенному для поиска фильтру совпадений
/// </summary>
public class TzInvoiceCoincedenceClassAttribute : TzCoincedenceClassAttribute
{
    /// <summary>
    /// Механизм обработки запроса совпадений для таблицы TzInvoice
    /// </summary>
    /// <param name="dbm"></param>
    /// <param name="row"></param>
    /// <param name="dt"></param>
    /// <param name="coincedenceFilter"></param>
    /// <returns></returns>
    protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out System.Data.DataTable dt, TzFilter coincedenceFilter)
    {
        // Same precedence as for parties: a positive invoiceNum wins over freeInvoiceNum.
        if (row[TzInvoiceFilter.invoiceNum].IntValue > 0)
            coincedenceFilter ^= TzInvoiceFilter.freeInvoiceNum;
        else if (row[TzInvoiceFilter.freeInvoiceNum].StringTrimValue.Length > 0)
            coincedenceFilter ^= TzInvoiceFilter.invoiceNum;

        return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
    }
}
/// <summary>
/// Класс атрибута таблицы "TzAutoText", содержащей механизм поиска совпадающих (дублирующихся) строк в данной таблице
/// по назначенному для поиска фильтру совпадений
/// </summary>
public class TzAutoTextCoincedenceClassAttribute : TzCoincedenceClassAttribute
{
    /// <summary>
    /// Механизм обработки запроса совпадений для таблицы TzAutoText
    /// </summary>
    /// <param name="dbm"></param>
    /// <param name="row"></param>
    /// <param name="dt"></param>
    /// <param name="coincedenceFilter"></param>
    /// <returns></returns>
    protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out System.Data.DataTable dt, TzFilter coincedenceFilter)
    {
        // Runs the usual check first, then narrows the result to rows whose trimmed name matches
        // exactly. The string comparison is ordinal and case-sensitive.
        TzCommandError err = base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
        if (err != TzCommandError.OK)
            return err;
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            TzDataRow r = new TzDataRow(dt.Rows[i]);
            if (r[TzAutoTextFilter.name].StringTrimValue != row[TzAutoTextFilter.name].StringTrimValue)
                dt.Rows.RemoveAt(i--);
        }
        // Returns OK even when every row was removed. An empty dt then means no duplicate.
        return TzCommandError.OK;
    }
}
/// <summary>
/// Класс атрибута таблицы "TzReportFilter", содержащей механизм поиска совпадающих (дублирующихся) строк в данной таблице
/// по назначенному для поиска фильтру совпадений
/// </summary>
public class TzReportFilterCoincedenceClassAttribute : TzCoincedenceClassAttribute
{
    /// <summary>
    /// Механизм обработки запроса совпадений для таблицы TzReportFilter
    /// </summary>
    /// <param name="dbm"></param>
    /// <param name="row"></param>
    /// <param name="dt"></param>
    /// <param name="coincedenceFilter"></param>
    /// <returns></returns>
    protected override TzCommandError OnCheckCoincedence(IDBManager dbm, TzDataRow row, out System.Data.DataTable dt, TzFilter coincedenceFilter)
    {
        // диба не проверяет все поля, а только титлы для repType != TzReportFilter.BalanceHierarchyRepType
        dt = null;
        dbm.Table = TzTable.Report;
        dbm.Table = TzTable.Report;
        dbm.SelFlt = dbm.SelFlt.All;
        // Loads the parent report of this filter row to read its reportType.
        dbm.Criteria.Add(TzReportFilter.reportID, TzSQLOperator.EQUAL, row[TzReportFilterFilter.reportFID].Value, true);
        TzDataTable tzTable;
        // On a failed select dt stays null and the select error is returned.
        TzCommandError error = dbm.dbSelect(out tzTable);
        if (error != TzCommandError.OK) 
            return error;
        // Balance hierarchy templates keep the full incoming filter.
        if (tzTable.Rows[0][TzReportFilter.reportType].IntValue == (int)TzReportType.BalanceHierarchyReportTemplate)
            return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
        // Every other report type replaces the filter with just isDefault, name, reportFID and
        // clientFID.
        coincedenceFilter = TzFilter.EmptyFilter | TzReportFilterFilter.isDefault | TzReportFilterFilter.name | TzReportFilterFilter.reportFID | TzReportFilterFilter.clientFID;
        return base.OnCheckCoincedence(dbm, row, out dt, coincedenceFilter);
    }
}
#endregion

}

//-------------  End of File  --------------
