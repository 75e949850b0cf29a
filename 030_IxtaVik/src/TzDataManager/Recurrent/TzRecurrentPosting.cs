using System;
using System.Data;

namespace IxtaVik
{
    /// <summary>
    /// Класс, описывающий проводку Типовой операции
    /// </summary>
    class TzRecurrentPosting : TzRecurrentPostingDataRow
    {
        /// <summary>
        /// Инициализация экземпляра класса <see cref="TzRecurrentPosting"/>
        /// </summary>
        /// <param name="drPosting">Строка данных проводки</param>
        public TzRecurrentPosting(TzDataRow drPosting)
        {
            Import(drPosting);
        }

        /// <summary>
        /// Определяет сумму по дебету / кредиту
        /// </summary>
        public bool IsDebit
        {
            get { return this[TzRecurrentPostingFilter.isDebit].BooleanValue; }
        }

        /// <summary>
        /// Сумма проводки
        /// </summary>
        public decimal Amount
        {
            get { return this[TzRecurrentPostingFilter.amount].DecimalValue; }
        }

        /// <summary>
        /// Сумма валютной проводки
        /// </summary>
        public decimal FCAmount
        {
            get { return this[TzRecurrentPostingFilter.fcAmount].DecimalValue; }
        }

        /// <summary>
        /// ID счета
        /// </summary>
        public int AccountFID
        {
            get { return this[TzRecurrentPostingFilter.accountFID].IntValue; }
        }

        /// <summary>
        /// Возвращает строку данных, описывающую проводку
        /// </summary>
        /// <returns>Строка данных проводки</returns>
        public TzDataRow GetPostingDataRow()
        {
            TzDataRow drPosting = new TzDataRow(TzTable.Posting);
            DataTable dt = ExportToDataTable(); dt.TableName = TzTableProvider.Instance.GetTableName(TzTable.Posting);
            drPosting.Import(dt.Rows[0], false);

            drPosting.Guid = this.Guid;
            return drPosting;
        }
    }
}
