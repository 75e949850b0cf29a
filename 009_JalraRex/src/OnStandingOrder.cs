using System.Data;
using IxtaVik;

namespace JalraRex
{
    internal class OnStandingOrder
    {
        /// =========================================================================================================
        /// <summary>Отримати список стандартних видаткових приказів з БД T3000</summary>
        /// <param name="TZ_CI">Інформаційний об'єкт для обміну даними та повідомленнями між різними рівнями</param>
        /// <returns> загальний результат виконання операції </returns>
        /// =========================================================================================================
        internal static TzCommandError GetList(TzNetClient TZ_CI)
        {
            TzCommandError Result = TzCommandError.Success;
            TzDataViewEnum DataView = TzDataViewEnum.StandingOrderList;
            TzDBDataViewManager mngr = null;
            //отримати менеджер для читання даних з представлення відповідно до перерахованої константи
            Result = TzDBDataViewManager.GetInstance(TZ_CI, DataView, ref mngr);
            if (Result != TzCommandError.Success) return Result;
            TzDBManager DBMgr = new TzDBManager(TZ_CI, TzTable.StandingOrder);
            DataTable dt = null;
            Result = mngr.FillDBManager(DBMgr, true);
            if (Result != TzCommandError.Success) return Result;
            //заповнити об'єкт запиту даними з таблиці вхідних даних
            DBMgr.Criteria.Add(TzStandingOrderFilter.F_ClientID, TzSQLOperator.EQU, TZ_CI.ClientID, true);
            //заповнити таблицю даними відповідно до параметрів об'єкта запиту
            Result = mngr.FillDBTable(DBMgr, ref dt);
            if (Result != TzCommandError.Success) return Result;
            //вставити результуючу таблицю у вихідний набір даних
            TZ_CI.AddOutTable(dt, null, true);
            return Result;
        }

        /// <summary>додати чи змінити стандартний видатковий приказ в БД T3000</summary>
        /// <param name="TZ_CI">Інформаційний об'єкт для обміну даними та повідомленнями між різними рівнями</param>
        /// <returns> загальний результат виконання операції </returns>
        /// =========================================================================================================
        internal static TzCommandError Save(TzNetClient TZ_CI)
        {
            TzCommandError Result = TzCommandError.Success;
            Result = TzDataManager.CheckInputValues(TZ_CI, TzTable.StandingOrder, 1,
                (new TzFilter(typeof(TzStandingOrderFilter)).All ^ TzStandingOrderFilter.F_ClientID));
            if (Result != TzCommandError.Success) return Result;
            DataTable dt = TZ_CI.GetDataTableIn(TzTable.StandingOrder);
            using (DataSet ds = new DataSet())
            {
                ds.Tables.Add(dt.Copy());
                TzDataManager dataManager = new TzDataManager(TZ_CI, true);
                Result = dataManager.Import(TzImportKind.OperationStandingOrder,
                    TzFilter.EmptyFilter | TzTable.StandingOrder,
                    ds, false);
                if (Result != TzCommandError.Success) return Result;
            }

            return Result;
        } //кінець Save()

        /// =========================================================================================================
        /// <summary>Видалити видатковий приказ в БД T3000</summary>
        /// <param name="TZ_CI">Інформаційний об'єкт для обміну даними та повідомленнями між різними рівнями</param>
        /// <returns> загальний результат виконання операції </returns>
        /// =========================================================================================================
        internal static TzCommandError Delete(TzNetClient TZ_CI)
        {
            TzCommandError Result = TzDataManager.CheckInputValues(TZ_CI, TzTable.StandingOrder, -1,
                TzFilter.EmptyFilter | TzStandingOrderFilter.F_ID);
            if (Result != TzCommandError.Success) return Result;
            string TableName = TzTableProvider.Instance.GetTableName(TzTable.StandingOrder);
            TzRemover remover = new TzRemover(TZ_CI.ds_in.Tables[TableName]);
            Result = remover.Remove(TZ_CI, TZ_CI.ds_out);
            return Result;
        } //кінець Delete()

        /// =========================================================================================================
        /// <summary>Отримати стандартний видатковий приказ з БД T3000</summary>
        /// <param name="TZ_CI">Інформаційний об'єкт для обміну даними та повідомленнями між різними рівнями</param>
        /// <returns> загальний результат виконання операції </returns>
        /// =========================================================================================================
        internal static TzCommandError Get(TzNetClient TZ_CI)
        {
            TzCommandError Result = TzDataManager.CheckInputValues(TZ_CI, TzTable.StandingOrder, 1,
                TzFilter.EmptyFilter | TzStandingOrderFilter.F_ID);
            if (Result != TzCommandError.Success) return Result;
            //оголосити об'єкт представляючий рядок таблиці вхідних даних
            string TableName = TzTableProvider.Instance.GetTableName(TzTable.StandingOrder);
            TzDataRow tr = new TzDataRow(TZ_CI.ds_in.Tables[TableName].Rows[0]);
            int i_ID = tr.ID;
            //створити об'єкт запиту
            TzDBManager DBMgr = new TzDBManager(TZ_CI, false, null);
            DataTable dt = null;
            if (i_ID != -1)
            {
                DBMgr.Table = TzTable.StandingOrder;
                DBMgr.SelFlt = DBMgr.SelFlt.All;
                //заповнити об'єкт запиту даними з таблиці вхідних даних
                DBMgr.Criteria.Add(TzStandingOrderFilter.F_ID, TzSQLOperator.EQU, i_ID, true);
                //заповнити таблицю даними відповідно до параметрів об'єкта запиту
                Result = DBMgr.dbSelect(out dt);
                if (Result != TzCommandError.Success) return Result;
                //перевірка результату
                if (dt.Rows.Count == 0)
                {
                    return TzCommandError.TZ_E_109; //значення не знайдено
                }
            }
            else //заповнити поля таблиці значеннями за умовчанням
            {
                TzDataRow NewRow = new TzDataRow(TzTable.StandingOrder);
                dt = NewRow.ExportToDataTable();
            }

            //вставити результуючу таблицю у вихідний набір даних
            TZ_CI.AddOutTable(dt, null, true);
            return Result;
        } //кінець Get()
    }
}
