/*
 * Copies screen-view definitions, meaning DataView rows and their SelectField, OrderField and
 * Criteria child rows, between a DataSet and the database on behalf of the parent import/export
 * process. Export queries the four tables for the current client and adds each result to DS_OUT.
 * Unless the run is a client migration or a backup restore, the query also limits rows by user and
 * to a non-empty view link, and a fiscal-year export also limits Criteria by year. Import goes
 * through each DataView row in DS_IN, remaps its user and client IDs, and then either inserts it
 * under a new Guid or updates a matching view that already exists. It then rewrites that view's
 * child rows, found by the Guid they carried in the file, to point at the resulting Guid. Init
 * sets the table names and error protocols that the accessors, Import and ProgressManager read, so
 * it has to run before them.
 */
using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Клас, който обработва DataView - визуализация на екранна форма
    /// </summary>
    internal class TzDataViewManager : TzBaseManager
    {
        /// <summary>
        /// One error protocol per table, created in Init. ProgressManager moves validator errors
        /// into each one and reports it through the base class when its counts change.
        /// </summary>
        private TzErrorProtocol dataViewErrors;            // Коллекция для грешки в DataView, SelectField, OrderField и CriteriaField
        private TzErrorProtocol selectFieldErrors;
        private TzErrorProtocol orderFieldErrors;
        private TzErrorProtocol criteriaFieldErrors;
        /// <summary>
        /// Last Count taken from each protocol. ProgressManager compares against these so it only
        /// reports a table when something has moved since the previous call.
        /// </summary>
        private int dataViewErrorsCount = 0;                // Броя грешки в DataView, SelectField, OrderField и CriteriaField
        private int selectFieldErrorsCount = 0;
        private int orderFieldErrorsCount = 0;
        private int criteriaFieldErrorsCount = 0;

        /// <summary>
        /// Processed-row totals, copied from each protocol's counter whenever that table is
        /// reported.
        /// </summary>
        private int dataViewRowsCount = 0;                  // Броя обработени редове в DataView, SelectField, OrderField и CriteriaField
        private int selectFieldRowsCount = 0;
        private int orderFieldRowsCount = 0;
        private int criteriaFieldRowsCount = 0;


        /// <summary>
        /// Table names resolved in Init through TzTableProvider. The dt_ accessors use them to look
        /// up the matching tables in DS_IN.
        /// </summary>
        private string dataViewTableName;   // DataView
        private string selectFieldTableName; // SelectField
        private string orderFieldTableName; // OrderField
        private string criteriaFieldTableName; // Criteria
        /// <summary>
        /// Column name used by GetFields to build the filter expression for all three child tables.
        /// </summary>
        private string dataViewFID_fieldName; // Краткото име на полето DataViewFID

        /// <summary>
        /// Енумератора на таблицата
        /// </summary>
        internal override TzTable TableEnum { get { return TzTable.DataView; } }

        /// <summary>
        /// Таблица DataView
        /// </summary>
        internal DataTable dt_DataView
        {
            // Returns null when there is no input DataSet. The DataTableCollection name indexer
            // also yields null when the table is absent, so Import then has no rows to walk.
            get
            {
                if (DS_IN != null)
                    return DS_IN.Tables[dataViewTableName];
                return null;
            }
        }

        /// <summary>
        /// Таблица SelectField
        /// </summary>
        internal DataTable dt_SelectField
        {
            // Null when DS_IN is null or has no SelectField table. GetFields turns a null table
            // into an empty row array.
            get
            {
                if (DS_IN != null)
                    return DS_IN.Tables[selectFieldTableName];
                return null;
            }
        }

        /// <summary>
        /// Таблица OrderField
        /// </summary>
        internal DataTable dt_OrderField
        {
            // Same lookup for OrderField, with the same null result when DS_IN is null or the
            // table is missing.
            get
            {
                if (DS_IN != null)
                    return DS_IN.Tables[orderFieldTableName];
                return null;
            }
        }

        /// <summary>
        /// Таблица CriteriaField
        /// </summary>
        internal DataTable dt_CriteriaField
        {
            // Same lookup for Criteria, keyed by the name resolved from TzTable.Criteria.
            get
            {
                if (DS_IN != null)
                    return DS_IN.Tables[criteriaFieldTableName];
                return null;
            }
        }

        /// <summary>
        /// Получава таблиците от TzDataViewManager
        /// </summary>
        /// <returns>Списък от таблици</returns>
        internal override System.Collections.Generic.List<TzTable> GetTables()
        {
            // Extends the base list with the four tables this manager exports, with DataView first
            // and its three child tables after it.
            System.Collections.Generic.List<TzTable> list = base.GetTables();
            list.Add(TzTable.DataView);
            list.Add(TzTable.SelectField);
            list.Add(TzTable.OrderField);
            list.Add(TzTable.Criteria);

            return list;
        }

        #region Протоколиране


        /// <summary>
        /// Задава текст за старта на процеса
        /// </summary>
        internal override void StartManager()
        {
            // Registers each table with its input DataTable, which may be null, before the base
            // start runs.
            StartManagerProtocol(TzTable.DataView, dt_DataView);
            StartManagerProtocol(TzTable.SelectField, dt_SelectField);
            StartManagerProtocol(TzTable.OrderField, dt_OrderField);
            StartManagerProtocol(TzTable.Criteria, dt_CriteriaField);

            base.StartManager();
        }

        /// <summary>
        /// Задава текст за състоянието на процеса
        /// </summary>
        internal override void ProgressManager()
        {
            // Запазва ошибките DataView, SelectField, OrderField и CriteriaField
            if (parent.validator != null)
                parent.validator.MoveValidationErrors(dataViewErrors);
            // The validator errors are moved in first so that Count already includes them.
            // Reporting happens only when Count or counter differs from the stored count. For
            // example, with Count 2, counter 2 and a stored value of 2, nothing is reported; when
            // Count becomes 3, both values are saved and the protocol is reported.
            if (dataViewErrors.Count != dataViewErrorsCount || dataViewErrors.counter != dataViewErrorsCount)
            {
                dataViewErrorsCount = dataViewErrors.Count;
                dataViewRowsCount = dataViewErrors.counter;
                ProgressManagerProtocol(dataViewErrors);
            }

            if (parent.validator != null)
                parent.validator.MoveValidationErrors(selectFieldErrors);
            // Same move-compare-report step for SelectField, using its own stored counts.
            if (selectFieldErrors.Count != selectFieldErrorsCount || selectFieldErrors.counter != selectFieldErrorsCount)
            {
                selectFieldErrorsCount = selectFieldErrors.Count;
                selectFieldRowsCount = selectFieldErrors.counter;
                ProgressManagerProtocol(selectFieldErrors);
            }

            if (parent.validator != null)
                parent.validator.MoveValidationErrors(orderFieldErrors);
            // Same step for OrderField.
            if (orderFieldErrors.Count != orderFieldErrorsCount || orderFieldErrors.counter != orderFieldErrorsCount)
            {
                orderFieldErrorsCount = orderFieldErrors.Count;
                orderFieldRowsCount = orderFieldErrors.counter;
                ProgressManagerProtocol(orderFieldErrors);
            }

            if (parent.validator != null)
                parent.validator.MoveValidationErrors(criteriaFieldErrors);
            // Same step for Criteria. After that, the base class does its own progress handling.
            if (criteriaFieldErrors.Count != criteriaFieldErrorsCount || criteriaFieldErrors.counter != criteriaFieldErrorsCount)
            {
                criteriaFieldErrorsCount = criteriaFieldErrors.Count;
                criteriaFieldRowsCount = criteriaFieldErrors.counter;
                ProgressManagerProtocol(criteriaFieldErrors);
            }

            base.ProgressManager();
        }

        /// <summary>
        /// Задава краен текст за процеса
        /// </summary>
        /// <param name="err"></param>
        internal override void StopManager(TzCommandError err)
        {
            // The base stop runs first here, unlike StartManager, and then each table gets its
            // closing protocol with the same error code.
            base.StopManager(err);

            StopManagerProtocol(TzTable.DataView, err);
            StopManagerProtocol(TzTable.SelectField, err);
            StopManagerProtocol(TzTable.OrderField, err);
            StopManagerProtocol(TzTable.Criteria, err);
        }

        #endregion Протоколиране

        /// <summary>
        /// Инициализация
        /// </summary>
        internal override void Init()
        {
            base.Init();

            // Assigned after base.Init, so any period value set there is replaced by this one.
            period = 10000;
            dataViewErrors = new TzErrorProtocol(TzTable.DataView);
            selectFieldErrors = new TzErrorProtocol(TzTable.SelectField);
            orderFieldErrors = new TzErrorProtocol(TzTable.OrderField);
            criteriaFieldErrors = new TzErrorProtocol(TzTable.Criteria);
            
            dataViewTableName = TzTableProvider.Instance.GetTableName(TzTable.DataView); // DataView
            selectFieldTableName = TzTableProvider.Instance.GetTableName(TzTable.SelectField); // SelectField
            orderFieldTableName = TzTableProvider.Instance.GetTableName(TzTable.OrderField); // OrderField
            criteriaFieldTableName = TzTableProvider.Instance.GetTableName(TzTable.Criteria); // Criteria
            // GetFields uses this one name to filter the SelectField, OrderField and Criteria
            // tables alike, so all three must carry the column under the same short name.
            dataViewFID_fieldName = TzAttributProvider.GetShortName(TzSelectFieldFilter.DataViewFID);
        }

        #region Import/Export

        /// <summary>
        /// Внася записите
        /// </summary>
        internal override TzCommandError Import()
        {
            // error stays 0 unless a row fails. A failed row is recorded in dataViewErrors, and
            // the import only stops if AddError itself returns a non-zero code. Otherwise it moves
            // on, so a recorded failure on the last row still leaves 0 as the result.
            TzCommandError error = 0;

            if (dt_DataView != null)
            {
                foreach (DataRow DataRow in dt_DataView.Rows)
                {
                    TzDataRow row_DataView = new TzDataRow(DataRow);

                    error = ImportDataView(row_DataView);
                    if (error != 0) 
                    {
                        error = AddError(dataViewErrors, new TzErrorItem(error, row_DataView));
                        if (error != 0) 
                            return error; 
                    }            
                }
            }

            return error;
        }
        
        /// <summary>
        /// Връща записите
        /// </summary>
        internal override TzCommandError Export()
        {
            TzCommandError error = 0;
            TzCriteria Criteria = null;
            DataTable dt = null;

            // Nothing is exported, and 0 is returned, when no client is set or DataView is not in
            // the table filter. In that case the three child tables are skipped as well.
            if (parent.clientID != -1 && parent.TableFilter.Contains(TzTable.DataView))
            {
                #region DataView

                Criteria = new TzCriteria();
                Criteria.Add(TzDataViewFilter.ClientFID, TzSQLOperator.AreEqual, parent.clientID, true);
                // A normal export keeps only the current user's views whose Guid is not empty.
                // Migration and backup restore take every view of the client.
                if (!parent.isClientMigration && !parent.isBackupRestore)
                {
                    Criteria.Add(TzDataViewFilter.UserFID, TzSQLOperator.AreEqual, parent.userID, true);
                    Criteria.Add(TzDataViewFilter.Guid, TzSQLOperator.AreNotEqual, Guid.Empty, true);
                }

                // Each query result is added to DS_OUT straight away, and any FindData error
                // aborts the export and leaves the tables already added in place.
                error = parent.FindData(ref dt, TzTable.DataView, TzDataViewFilter.ClientFID, Criteria, null);
                if (error != 0) { return error; }
                DS_OUT.Tables.Add(dt);
                #endregion DataView

                #region SelectField

                Criteria = new TzCriteria();
                Criteria.Add(TzSelectFieldFilter.ClientFID, TzSQLOperator.AreEqual, parent.clientID, true);
                // The child tables use the same rule, with DataViewFID not empty taking the place
                // of the view's own Guid check.
                if (!parent.isClientMigration && !parent.isBackupRestore)
                {
                    Criteria.Add(TzSelectFieldFilter.UserFID, TzSQLOperator.AreEqual, parent.userID, true);
                    Criteria.Add(TzSelectFieldFilter.DataViewFID, TzSQLOperator.AreNotEqual, Guid.Empty, true);
                }

                // dt is set back to null before each query so that the table already added to
                // DS_OUT is not passed into FindData again.
                dt = null;
                error = parent.FindData(ref dt, TzTable.SelectField, TzSelectFieldFilter.ClientFID, Criteria, null);
                if (error != 0) { return error; }
                DS_OUT.Tables.Add(dt);
                #endregion SelectField

                #region OrderField
                Criteria = new TzCriteria();
                Criteria.Add(TzOrderFieldFilter.ClientFID, TzSQLOperator.AreEqual, parent.clientID, true);
                if (!parent.isClientMigration && !parent.isBackupRestore)
                {
                    Criteria.Add(TzOrderFieldFilter.UserFID, TzSQLOperator.AreEqual, parent.userID, true);
                    Criteria.Add(TzOrderFieldFilter.DataViewFID, TzSQLOperator.AreNotEqual, Guid.Empty, true);
                }

                dt = null;
                error = parent.FindData(ref dt, TzTable.OrderField, TzOrderFieldFilter.ClientFID, Criteria, null);
                if (error != 0) { return error; }
                DS_OUT.Tables.Add(dt);
                #endregion OrderField

                #region Criteria
                Criteria = new TzCriteria();
                Criteria.Add(TzCriteriaFieldFilter.ClientFID, TzSQLOperator.AreEqual, parent.clientID, true);
                // Criteria has no user condition; only the non-empty link to a view is required
                // outside migration and restore.
                if (!parent.isClientMigration && !parent.isBackupRestore)
                    Criteria.Add(TzCriteriaFieldFilter.DataViewFID, TzSQLOperator.AreNotEqual, Guid.Empty, true);

                // For a fiscal-year export, the rows kept are those with FiscalYearFID -1, which
                // Import also leaves unmapped, together with rows for the exported year. The OR
                // sits inside its own group so it cannot loosen the ClientFID condition, and the
                // operator is set back to And afterwards.
                if (parent.ExportKind == TzExportKind.Fiscal_Year)
                {
                    Criteria.BeginGroup();
                    Criteria.Add(TzCriteriaFieldFilter.FiscalYearFID, TzSQLOperator.AreEqual, -1, true);
                    Criteria.GroupOperator(TzSQLGroupOperator.Or);
                    Criteria.Add(TzCriteriaFieldFilter.FiscalYearFID, TzSQLOperator.AreEqual, parent.fiscalYearID, true);
                    Criteria.EndGroup();
                    Criteria.GroupOperator(TzSQLGroupOperator.And);
                }
                dt = null;
                error = parent.FindData(ref dt, TzTable.Criteria, TzCriteriaFieldFilter.ClientFID, Criteria, null);
                if (error != 0) { return error; }
                DS_OUT.Tables.Add(dt);
                #endregion Criteria
            }
            return error;
        }

        /// <summary>
        /// Записва един ред DataView, SelectField, OrderField и CriteriaField
        /// </summary>
        /// <param name="row_DataView">Ред от DataView</param>
        private TzCommandError ImportDataView(TzDataRow row_DataView)
        {
            // Returns 0 on success or when the row is skipped. It returns an error code for a
            // failed lookup or database call; only a failed DataView insert or update is also
            // passed to AddError here.
            TzCommandError error = 0;

            // Запомня стария DataViewFID
            Guid oldFID = row_DataView.Guid;

            // Ако се налага генерира нов DataViewFID
            Guid newFID = Guid.NewGuid();

            // userFID stays -1 unless the lookup fills it. Views with UserFID 0 or below are not
            // user-specific and keep their stored value.
            int userFID = -1;
            int tmpUserFID = row_DataView[TzDataViewFilter.UserFID].IntValue;
            if (tmpUserFID > 0)
            {
                // Iмпорта на конкретни потребители е изключен
                if (!parent.withUserData)
                {
                    // With user data turned off, a user-specific view is skipped without an error,
                    // and its child rows are not imported either.
                    return 0;
                }

                // Проверка за валиден User
                if (!parent.FindID(TzTable.User, tmpUserFID, ref userFID))
                {
                    // The user in the file has no mapped counterpart, so the view is not written.
                    // Import records this code against the row.
                    error = TzCommandError.DataviewNotFoundUser;
                    return error;
                }
                row_DataView[TzDataViewFilter.UserFID].Value = userFID;
            }

            // A positive ClientFID is replaced by the target client. Zero or negative values are
            // written unchanged.
            if (row_DataView[TzDataViewFilter.ClientFID].IntValue > 0)
            {
                row_DataView[TzDataViewFilter.ClientFID].Value = parent.clientID;
            }

            TzCoincidenceAction action = TzCoincidenceAction.New;
            TzDataRow row_merge_dataView = null;

            // For a new client no lookup is done, so row_merge_dataView stays null and the view is
            // always inserted.
            if (!parent.IsNewClient)
            {
                // Проверка за наличен дубликат на DataView
                row_merge_dataView = new TzDataRow(row_DataView, false);
                // Matches on client, the already remapped user, Code4 and Name. If nothing
                // matches, row_merge_dataView comes back null.
                error = FindDataView(parent.clientID, row_DataView[TzDataViewFilter.UserFID].IntValue, ref row_merge_dataView);
                if (error != 0) { return error; }
            }

            // When a match is found, newFID takes the existing view's Guid, so the update and all
            // child rows below attach to that view rather than to the generated Guid.
            if (row_merge_dataView == null)
            {
                action = TzCoincidenceAction.New;
            }
            else
            {
                action = TzCoincidenceAction.UpdateNew;
                newFID = row_merge_dataView.Guid;
            }

            // Вмъква нова версия на DataView
            switch (action)
            {
                case TzCoincidenceAction.New:
                    // The freshly generated Guid becomes the primary key, and the insert keeps it
                    // as given.
                    row_DataView.PKey.Value = newFID;

                    dbm.DataRow = row_DataView;
                    error = dbm.dbInsertWithID();
                    if (error != 0) { break; }

                    break;
                case TzCoincidenceAction.UpdateNew:
                    // Обновява стария DataView с даните от импорта 
                    dbm.DataRow = row_DataView;
                    // Every column except Guid is overwritten on the row whose Guid is the
                    // existing one, so the stored view keeps its identity.
                    dbm.UpdFlt = dbm.UpdFlt.All ^ TzDataViewFilter.Guid;
                    dbm.Criteria.Add(TzDataViewFilter.Guid, TzSQLOperator.AreEqual, (Guid)newFID, true);
                    error = dbm.dbUpdate();

                    break;
            }

            // Only failures of the insert or update reach here. The lookup errors above have
            // already returned.
            if (error != 0) 
            { 
                error = AddError(new TzErrorItem(error, row_DataView));
                return error;        
            }

            // Child rows are collected from the input tables by oldFID, the Guid the view had in
            // the file, and not by newFID. For example, a view with Guid A in the file that
            // matched a stored view with Guid B gathers children whose DataViewFID is A and
            // rewrites them to B.
            TzDataTable dt_row_selectField = new TzDataTable(TzTable.SelectField);
            DataRow[] rows_selectField = GetFields(oldFID, dt_SelectField);
            int rowsCount = rows_selectField.Length;
            dt_row_selectField.Clear();
            foreach (DataRow row_selectFie in rows_selectField)
            {
                TzDataRow row_selectField = new TzDataRow(row_selectFie);
                dt_row_selectField.Rows.Add(row_selectField);
            }

            TzDataTable dt_row_orderField = new TzDataTable(TzTable.OrderField);
            DataRow[] rows_orderField = GetFields(oldFID, dt_OrderField);
            rowsCount = rows_orderField.Length;
            dt_row_orderField.Clear();
            foreach (DataRow row_orderFie in rows_orderField)
            {
                TzDataRow row_orderField = new TzDataRow(row_orderFie);
                dt_row_orderField.Rows.Add(row_orderField);
            }

            TzDataTable dt_row_criteriaField = new TzDataTable(TzTable.Criteria);
            DataRow[] rows_criteriaField = GetFields(oldFID, dt_CriteriaField);
            rowsCount = rows_criteriaField.Length;
            dt_row_criteriaField.Clear();
            foreach (DataRow row_criteriaFie in rows_criteriaField)
            {
                TzDataRow row_criteriaField = new TzDataRow(row_criteriaFie);
                dt_row_criteriaField.Rows.Add(row_criteriaField);
            }

            // Each SelectField row gets its user and client remapped as the view was, but without
            // the withUserData check. It is then pointed at newFID and given a new Guid.
            foreach (TzDataRow row_selectField_row in dt_row_selectField.Rows) // За всеки ред от SelectField
            {
                userFID = -1;
                tmpUserFID = row_selectField_row[TzSelectFieldFilter.UserFID].IntValue;
                if (tmpUserFID > 0)
                {
                    // Проверка за валиден User
                    if (!parent.FindID(TzTable.User, tmpUserFID, ref userFID))
                    {
                        // A child whose user cannot be mapped stops the whole view import. Child
                        // rows written before it stay written.
                        error = TzCommandError.SelectFieldNotFoundUser;
                        return error;
                    }
                    row_selectField_row[TzSelectFieldFilter.UserFID].Value = userFID;
                }
                if (row_selectField_row[TzSelectFieldFilter.ClientFID].IntValue > 0)
                {
                    row_selectField_row[TzSelectFieldFilter.ClientFID].Value = parent.clientID;
                }
                row_selectField_row[TzSelectFieldFilter.DataViewFID].Value = newFID;
                row_selectField_row[TzSelectFieldFilter.Guid].Value = Guid.NewGuid();
                TzDataTable dt_selectField_tmp = null;

                // Проверка за налични дубликати в SelectField

                //Търси дублирани колони
                
                dbm.Table = TzTable.SelectField;
                // Only the Guid is selected, because the update below needs nothing else from the
                // existing row.
                dbm.SelFlt = dbm.SelFlt.Empty | TzSelectFieldFilter.Guid;
                // An existing SelectField with the same view and FieldOrKeyFID counts as a
                // duplicate. This makes a repeated import update its columns instead of adding a
                // second copy.
                dbm.Criteria.Add(TzSelectFieldFilter.DataViewFID, TzSQLOperator.AreEqual, newFID, true);
                dbm.Criteria.Add(TzSelectFieldFilter.FieldOrKeyFID, TzSQLOperator.AreEqual, row_selectField_row[TzSelectFieldFilter.FieldOrKeyFID].Value, true);
                error = dbm.dbSelect(out dt_selectField_tmp);
                if (error != 0) { return error; }

                // On a duplicate, all columns except Guid are updated on the first match. The Guid
                // just generated for this row is therefore not stored.
                if (dt_selectField_tmp.Rows.Count > 0)
                {
                    //дубликата вече е добавен
                    dbm.Table = TzTable.SelectField;
                    dbm.DataRow = row_selectField_row;
                    dbm.UpdFlt = dbm.UpdFlt.All ^ TzSelectFieldFilter.Guid;
                    dbm.Criteria.Add(TzSelectFieldFilter.Guid, TzSQLOperator.AreEqual, (Guid)dt_selectField_tmp.Rows[0].Guid, true);
                    error = dbm.dbUpdate();
                    if (error != 0) { return error; }
                    continue;
                }
                dbm.Table = TzTable.SelectField;
                dbm.DataRow = row_selectField_row;
                // No duplicate was found, so the row is inserted with the newly generated Guid as
                // its key.
                error = dbm.dbInsertWithID();
                if (error != 0) { return error; }
            }

            // OrderField rows follow the same remap, relink, duplicate-check and update-or-insert
            // steps as SelectField, with OrderFieldNotFoundUser for an unmapped user.
            foreach (TzDataRow row_orderField_row in dt_row_orderField.Rows) // За всеки ред от OrderField
            {
                userFID = -1;
                tmpUserFID = row_orderField_row[TzOrderFieldFilter.UserFID].IntValue;
                if (tmpUserFID > 0)
                {
                    // Проверка за валиден User
                    if (!parent.FindID(TzTable.User, tmpUserFID, ref userFID))
                    {
                        error = TzCommandError.OrderFieldNotFoundUser;
                        return error;
                    }
                    row_orderField_row[TzOrderFieldFilter.UserFID].Value = userFID;
                }
                if (row_orderField_row[TzOrderFieldFilter.ClientFID].IntValue > 0)
                {
                    row_orderField_row[TzOrderFieldFilter.ClientFID].Value = parent.clientID;
                }
                row_orderField_row[TzOrderFieldFilter.DataViewFID].Value = newFID;
                row_orderField_row[TzOrderFieldFilter.Guid].Value = Guid.NewGuid();
                TzDataTable dt_orderField_tmp = null;

                // Проверка за налични дубликати в OrderField
                dbm.Table = TzTable.OrderField;
                dbm.SelFlt = dbm.SelFlt.Empty | TzOrderFieldFilter.Guid;
                dbm.Criteria.Add(TzOrderFieldFilter.DataViewFID, TzSQLOperator.AreEqual, newFID, true);
                // Duplicates here are also identified by view plus FieldOrKeyFID.
                dbm.Criteria.Add(TzOrderFieldFilter.FieldOrKeyFID, TzSQLOperator.AreEqual, row_orderField_row[TzOrderFieldFilter.FieldOrKeyFID].Value, true);
                error = dbm.dbSelect(out dt_orderField_tmp);
                if (error != 0) { return error; }

                if (dt_orderField_tmp.Rows.Count > 0)
                {
                    //дубликата вече е добавен
                    dbm.Table = TzTable.OrderField;
                    dbm.DataRow = row_orderField_row;
                    dbm.UpdFlt = dbm.UpdFlt.All ^ TzOrderFieldFilter.Guid;
                    dbm.Criteria.Add(TzOrderFieldFilter.Guid, TzSQLOperator.AreEqual, (Guid)dt_orderField_tmp.Rows[0].Guid, true);
                    error = dbm.dbUpdate();
                    if (error != 0) { return error; }
                    continue;
                }
                dbm.Table = TzTable.OrderField;
                dbm.DataRow = row_orderField_row;
                error = dbm.dbInsertWithID();
                if (error != 0) { return error; }
            }

            // Criteria rows have no user remap. Instead, their fiscal year is mapped to the target
            // database.
            foreach (TzDataRow row_criteriaField_row in dt_row_criteriaField.Rows) // За всеки ред от CriteriaField
            {
                if (row_criteriaField_row[TzCriteriaFieldFilter.ClientFID].IntValue > 0)
                {
                    row_criteriaField_row[TzCriteriaFieldFilter.ClientFID].Value = parent.clientID;
                }
                row_criteriaField_row[TzCriteriaFieldFilter.DataViewFID].Value = newFID;
                row_criteriaField_row[TzCriteriaFieldFilter.Guid].Value = Guid.NewGuid();

                int oldFiscalYearFID = row_criteriaField_row[TzCriteriaFieldFilter.FiscalYearFID].IntValue;
                int newFiscalYearFID = -1;
                // -1 is kept as it is. Any other year must have a mapped ID, or the view import
                // stops with DataviewNotFoundFiscalYear.
                if (oldFiscalYearFID != -1)
                {
                    if (!parent.FindID(TzTable.FiscalYear, oldFiscalYearFID, ref newFiscalYearFID))
                    { return TzCommandError.DataviewNotFoundFiscalYear; }
                    row_criteriaField_row[TzCriteriaFieldFilter.FiscalYearFID].Value = newFiscalYearFID;
                }

                TzDataTable dt_criteriaField_tmp = null;

                // Проверка за налични дубликати в Criteria
                dbm.Table = TzTable.Criteria;
                dbm.SelFlt = dbm.SelFlt.Empty | TzCriteriaFieldFilter.Guid;
                // Same duplicate rule as the other child tables: the same view together with the
                // same FieldOrKeyFID.
                dbm.Criteria.Add(TzCriteriaFieldFilter.DataViewFID, TzSQLOperator.AreEqual, newFID, true);
                dbm.Criteria.Add(TzCriteriaFieldFilter.FieldOrKeyFID, TzSQLOperator.AreEqual, row_criteriaField_row[TzCriteriaFieldFilter.FieldOrKeyFID].Value, true);
                error = dbm.dbSelect(out dt_criteriaField_tmp);
                if (error != 0) { return error; }

                if (dt_criteriaField_tmp.Rows.Count > 0)
                {
                    //дубликата вече е добавен
                    dbm.Table = TzTable.Criteria;
                    dbm.DataRow = row_criteriaField_row;
                    dbm.UpdFlt = dbm.UpdFlt.All ^ TzCriteriaFieldFilter.Guid;
                    dbm.Criteria.Add(TzCriteriaFieldFilter.Guid, TzSQLOperator.AreEqual, (Guid)dt_criteriaField_tmp.Rows[0].Guid, true);
                    error = dbm.dbUpdate();
                    if (error != 0) { return error; }
                    continue;
                }
                dbm.Table = TzTable.Criteria;
                dbm.DataRow = row_criteriaField_row;
                error = dbm.dbInsertWithID();
                if (error != 0) { return error; }
            }

            // Every non-zero result has already returned, so this is 0.
            return error;
        }

        #endregion Import/Export

        #region Find

        /// <summary>
        /// Проверява дали съществува такъв ред в DataView и връща колекция с дублиран ред
        /// </summary>
        /// <param name="clientFID">Фирма код</param>
        /// <param name="userFID">Потребител код</param>
        /// <param name="dataview">Ред от DataView</param>
        /// <returns>Код на грешка</returns>
        private TzCommandError FindDataView(int clientFID, int userFID, ref TzDataRow dataview)
        {
            // Selects all columns so that the caller gets a full row back. The ref argument is
            // only used for its Code4 and Name values in the criteria.
            TzCommandError error = 0;
            dbm.Table = TzTable.DataView;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzDataViewFilter.ClientFID, TzSQLOperator.AreEqual, (int)clientFID, true);
            dbm.Criteria.Add(TzDataViewFilter.UserFID, TzSQLOperator.AreEqual, (int)userFID, true);
            dbm.Criteria.Add(TzDataViewFilter.Code4, TzSQLOperator.AreEqual, dataview[TzDataViewFilter.Code4].Value, true);
            dbm.Criteria.Add(TzDataViewFilter.Name, TzSQLOperator.AreEqual, dataview[TzDataViewFilter.Name].Value, true);
            TzDataTable dt = null;
            error = dbm.dbSelect(out dt);
            if (error != 0) { return error; }

            // On a select error the method returns above, before dataview is touched. Otherwise
            // dataview becomes the first matching row, or null when there is none.
            dataview = null;
            if (dt.Rows.Count > 0)
            {
                foreach (TzDataRow item in dt.Rows)
                {
                    dataview = item;
                    break;
                }
            }
            else {
                dataview = null;
            }

            return error;
        }

        /// <summary>
        /// Връща записите от SelectField, OrderField, CriteriaField с DataViewFID
        /// </summary>
        /// <param name="dataViewFID">DataViewFID</param>
        /// <returns>DataRow[]</returns>
        private DataRow[] GetFields(Guid dataViewFID, DataTable dt)
        {
            // Uses a DataTable.Select filter such as "name = '3f2a…'", built from the Guid's
            // default hyphenated text. A null table gives an empty array, so the import loops
            // simply do nothing.
            return (dt != null) ? dt.Select(dataViewFID_fieldName + " = '" + dataViewFID.ToString() + "'") : new DataRow[] { };
        }
        #endregion Find
    }
}
