/*
 * Defines the database access contract: IErrorManager collects TzErrorItem entries, and IDBManager
 * both builds and runs queries. A caller configures the manager through the Set and Add methods,
 * each of which returns IDBManager so the calls can be chained, and through the DataRow, Criteria,
 * Order, filter and Table properties that hold this shared state. It then calls one of the db
 * methods. Every db method returns a TzCommandError for the outcome and hands any data back
 * through out parameters, as a DataTable, a TzDataTable, a count or a flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;

namespace IxtaVik 
{
  #region Интерфейс IErrorManager

  public interface IErrorManager
  {
    void AddErrorItem(TzErrorItem errorItem);
  }

  #endregion Интерфейс IErrorManager
  #region Интерфейс IDBManager

  public interface IDBManager
  {
    /// <summary>
    /// Стока для ввода и вывода внешних данных
    /// </summary>
    TzDataRow DataRow { get; set; }

    /// <summary>
    /// Множество <see cref="TzCriteria"/> условия ограничения выборки типа WHERE
    /// </summary>
    TzCriteria Criteria { get; set; }

    /// <summary>
    /// Множество <see cref="TzOrder"/> условия сортировки результатов типа ORDER BY
    /// </summary>
    TzOrder Order { get; set; }

    /// <summary>
    /// Фильтр и таблица <see cref="TzFilter"/> для чтения из базы данных
    /// </summary>
    TzFilter SelFlt { get; set; }

    /// <summary>
    /// Фильтр и таблица <see cref="TzFilter"/> для поиска не совпадений
    /// </summary>
    TzFilter FrnFlt { get; set; }

    /// <summary>
    /// Таблица <see cref="TzTable"/> для удаления данных
    /// </summary>
    Enum Table { get; set; }

    /// <summary>
    /// Returns IDBManager like the other builder methods, so it can head a chain such as
    /// Reset().SetTable(t).AddCriteria(...).
    /// </summary>
    IDBManager                      Reset();
    IDBManager                      SetTable(TzTable table);
    /// <summary>
    /// Each filter role (select, foreign, update, insert, sum, group) takes either an Enum or a
    /// ready TzFilter; only the select and foreign filters are also exposed as properties.
    /// </summary>
    IDBManager                      SetSelFilter(Enum selEnum);
    IDBManager                      SetSelFilter(TzFilter selFlt);
    IDBManager                      SetFrnFilter(Enum frnEnum);
    IDBManager                      SetFrnFilter(TzFilter frnFlt);
    IDBManager                      SetUpdFilter(Enum updEnum);
    IDBManager                      SetUpdFilter(TzFilter updFlt);
    IDBManager                      SetInsFilter(Enum insEnum);
    IDBManager                      SetInsFilter(TzFilter insFlt);
    IDBManager                      SetSumFilter(Enum sumEnum);
    IDBManager                      SetSumFilter(TzFilter sumFlt);
    IDBManager                      SetGrpFilter(Enum grpEnum);
    IDBManager                      SetGrpFilter(TzFilter grpFlt);

    IDBManager                      AddCriteria(TzCriteriaItem criteriaItem);
    /// <summary>
    /// The overloads led by a bool return IDBManager just as the plain ones do, so a conditional
    /// item does not break the chain.
    /// </summary>
    IDBManager                      AddCriteria(bool condition, TzCriteriaItem criteriaItem);
    IDBManager                      AddCriteria(Enum enumValue, TzSQLOperator op, Object objValue);
    IDBManager                      AddCriteria(bool condition, Enum enumValue, TzSQLOperator op, Object objValue);

    IDBManager                      AddOrder(Enum enumValue);
    IDBManager                      AddOrder(bool condition, Enum enumValue);
    IDBManager                      AddOrder(Enum enumValue, SortOrder sortOrder);
    IDBManager                      AddOrder(bool condition, Enum enumValue, SortOrder sortOrder);
    IDBManager                      AddOrder(TzOrderItem orderItem);
    IDBManager                      AddOrder(bool condition, TzOrderItem orderItem);

    IDBManager                      SetParam(Enum enumValue, Object obj);

    TzCommandError                  dbTest();

    /// <summary>
    /// Any C# implementation must assign the out parameters before it returns normally, so they
    /// hold a value even when the returned TzCommandError reports a failure; check that error
    /// before using them.
    /// </summary>
    TzCommandError                  dbSelect(out DataTable dt);   
    TzCommandError                  dbSelect(out DataTable dt, Enum immediateString);   
    TzCommandError                  dbSelectDistinct(out DataTable dt);
    TzCommandError                  dbSelectDistinct(out TzDataTable dt);
    TzCommandError                  dbSelect(out TzDataTable dt);

    TzCommandError                  dbInsert();
    TzCommandError                  dbInsertWithID();
    TzCommandError                  dbInsert(out TzDataTable dt);
    TzCommandError                  dbInsertWithID(out TzDataTable dt);
    TzCommandError                  dbInsert(out DataTable dt);
    TzCommandError                  dbInsertWithID(out DataTable dt);
    
    TzCommandError                  dbUpdate();
    TzCommandError                  dbUpdate(out DataTable dt);
    TzCommandError                  dbUpdate(out TzDataTable dt);
    TzCommandError                  dbUpdate(out int countRows);
    
    /// <summary>
    /// Receives the coincidence filter as an argument, unlike the dbSelect overloads, none of which
    /// take a filter parameter.
    /// </summary>
    TzCommandError                  dbCheckCoincidence(out DataTable dt, TzFilter coincedenceFilter);    
    TzCommandError                  dbCheckTableOnExisting(String tableName, out bool isExist);
    TzCommandError                  dbCheckTableOnExisting(out bool isExist);
    TzCommandError                  dbDelete();
    
    TzCommandError                  dbCount(out int count);
    
    TzCommandError                  dbSum(out DataTable dt);
    
    TzCommandError                  dbFill(String tableName, out DataTable dt);
    TzCommandError                  dbFill(Enum tableEnum, out TzDataTable dt);
    
    TzCommandError                  dbExec();
    TzCommandError                  dbExec(out int countRows);
    TzCommandError                  dbExecAndSelect(out int intID);
    TzCommandError                  dbExecScalar(out bool boolState);    
    
    TzCommandError                  dbIdentityOn();
    TzCommandError                  dbIdentityOff();    
    TzCommandError                  dbIdentityReset(int startValue);

    TzCommandError                  dbCreateTemporary(String tableName);
    TzCommandError                  dbCheckAndDeleteTable(String tableName);
    TzCommandError                  dbDropTable(String tableName);
    TzCommandError                  dbInsertIntoTable(String tableName, Enum immediateCriteriaField, out int rowsCount);
    /// <summary>
    /// from and until bound a row range as int values; like dbFill's first overload, dbSelectAll
    /// names its table by string rather than by Enum.
    /// </summary>
    TzCommandError                  dbSelectAll(String tableName, int from, int until, out DataTable dt);

    /// <summary>
    /// Unlike the db methods, this returns a plain bool rather than a TzCommandError, so it has no
    /// channel to report a failed check apart from the bool itself.
    /// </summary>
    bool                            GetCheckTableOnExistingString(String tableName);
  }

  #endregion Интерфейс IDBManager
}
