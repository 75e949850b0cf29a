/*
 * Models a recurring transaction spread over a date period. It is built either from explicit dates
 * and account ids or from an imported transaction row plus a table of posting rows, and both
 * constructors reject a begin date later than the end date through CheckDates. GetPostings
 * produces a posting table for one execution date: GetAmount gives each line's share and direction
 * from where that date falls in the period, then the last non-tax line is turned into the
 * balancing entry and the trailing rows are recalculated in a second, backward pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxtaVik
{
    /// <summary>
    /// Класс, описывающий Типовую операцию
    /// </summary>
    public class TzRecurrentTransaction : TzRecurrentTransactionDataRow
    {
        /// <summary>
        /// Kept in the order of the source rows; GetPostings depends on that order, because it
        /// treats the last entry as the balancing line and maps list positions onto table rows by
        /// index.
        /// </summary>
        List<TzRecurrentPosting> m_postings;

        /// <summary>
        /// Инициализация экземпляра класса <see cref="TzRecurrentTransaction"/>
        /// </summary>
        /// <param name="dateFrom">Дата начала периода типовой операции</param>
        /// <param name="dateUntil">Дата окончания периода типовой операции</param>
        /// <param name="dateValue">Дата признания</param>
        /// <param name="deferralAccountFID">ID счета отсрочки принадлежности затрат для операции</param>
        /// <param name="accrualAccountFID">ID счета начисления затрат для операции</param>
        public TzRecurrentTransaction(DateTime dateFrom, DateTime dateUntil, DateTime dateValue, int deferralAccountFID, int accrualAccountFID)
        {
            // The fields are written before the check because BeginDate and EndDate read them back
            // from this row.
            this[TzRecurrentTransactionFilter.dateFrom].Value = dateFrom;
            this[TzRecurrentTransactionFilter.dateUntil].Value = dateUntil;
            this[TzRecurrentTransactionFilter.dateValue].Value = dateValue;
            this[TzRecurrentTransactionFilter.deferralAccountFID].Value = deferralAccountFID;
            this[TzRecurrentTransactionFilter.accrualAccountFID].Value = accrualAccountFID;

            // An invalid period throws TzCommandErrorException carrying
            // RECURRENT_TRANSACTION_END_DATE, so no instance is left with a reversed period.
            TzCommandError err = CheckDates(BeginDate, EndDate);
            if (err != TzCommandError.OK)
            {
                throw new TzCommandErrorException(err);
            }

            m_postings = new List<TzRecurrentPosting>();
        }

        /// <summary>
        /// Инициализация экземпляра класса <see cref="TzRecurrentTransaction"/>
        /// </summary>
        /// <param name="drTransaction">Строка данных типовой операции (клиентская таблица / запись)</param>
        /// <param name="dtPosting">Клиентская таблица проводок Типовой операции</param>
        public TzRecurrentTransaction(TzDataRow drTransaction, TzDataTable dtPosting)
        {
            Import(drTransaction);

            TzCommandError err = CheckDates(BeginDate, EndDate);
            if (err != TzCommandError.OK)
            {
                throw new TzCommandErrorException(err);
            }

            m_postings = new List<TzRecurrentPosting>();
            foreach (TzDataRow drPosting in dtPosting.Rows)
            {
                TzRecurrentPosting posting = new TzRecurrentPosting(drPosting);
                // The exact runtime type is compared, so rows of any derived type or of plain
                // TzDataRow leave LinkTag unset.
                if (drPosting.GetType() == typeof(TzRecurrentPostingDataRow))
                    posting.LinkTag = (drPosting as TzRecurrentPostingDataRow).LinkTag;
                m_postings.Add(posting);
            }
        }


        /// <summary>
        /// Дата начала периода типовой операции
        /// </summary>
        public DateTime BeginDate
        {
            get { return this[TzRecurrentTransactionFilter.dateFrom].DateValue; }
        }

        /// <summary>
        /// Дата окончания периода типовой операции
        /// </summary>
        public DateTime EndDate
        {
            get { return this[TzRecurrentTransactionFilter.dateUntil].DateValue; }
        }

        /// <summary>
        /// Дата признания
        /// </summary>
        public DateTime ValueDate
        {
            get { return this[TzRecurrentTransactionFilter.dateValue].DateValue; }
        }

        /// <summary>
        /// ID счета начисления затрат для операции
        /// </summary>
        public int AccrualAccountFID
        {
            get { return this[TzRecurrentTransactionFilter.accrualAccountFID].IntValue; }
        }

        /// <summary>
        /// ID счета отсрочки принадлежности затрат для операции
        /// </summary>
        public int DeferralAccountFID
        {
            get { return this[TzRecurrentTransactionFilter.deferralAccountFID].IntValue; }
        }

        /// <summary>
        /// Возвращает рекуррентную сумму
        /// </summary>
        /// <param name="amount">Сумма</param>
        /// <param name="executionDate">Дата расчета</param>
        /// <param name="periodType">Тип периода</param>
        /// <param name="isDebit">Начисление по дебету / кредиту</param>
        /// <returns>Рекуррентная сумма</returns>
        public decimal GetAmount(decimal amount, DateTime executionDate, TzPeriodType periodType, ref bool isDebit)
        {
            // After the end date the share is zero and isDebit is left unchanged.
            if (executionDate.Date > EndDate.Date)
                return 0;

            // T counts the periods inclusively, t is the 1-based period of the execution date from
            // the begin date, and dt is the offset from the value date. A period type other than
            // these two keeps T=t=1 and dt=0.
            int T = 1, t = 1, dt = 0;

            switch (periodType)
            {
                case TzPeriodType.Days:
                    T = T + EndDate.Date.Subtract(BeginDate.Date).Days;
                    t = t + executionDate.Date.Subtract(BeginDate.Date).Days;
                    dt = dt + executionDate.Date.Subtract(ValueDate.Date).Days;
                    break;

                case TzPeriodType.Monthes:
                    T = T + (EndDate.Year - BeginDate.Year) * 12 + (EndDate.Month - BeginDate.Month);
                    t = t + (executionDate.Year - BeginDate.Year) * 12 + (executionDate.Month - BeginDate.Month);
                    dt = dt + (executionDate.Year - ValueDate.Year) * 12 + (executionDate.Month - ValueDate.Month);
                    break;
            }

            // An execution date more than one period before the begin date would make t negative;
            // clamping it gives no accrued share instead.
            if (t < 0) t = 0;

            // T is at least 1 because the constructors require end ≥ begin. Example, Days: begin
            // 1st, end 10th, value 1st, execution 4th, amount 100 gives T=10, t=4, dt=3, Cn=40,
            // dC=100, and the result is 60 with isDebit flipped. With value date 10th instead,
            // dt=-6, dC=0, sign=-1, and the result is 40 with isDebit kept.
            decimal Cn = ((decimal)t * amount) / ((decimal)T);
            decimal dC = dt >= 0 ? amount : 0;

            int sign = dt >= 0 ? 1 : -1;
            isDebit = dt >= 0 ? !isDebit : isDebit;

            // Rounded to two decimals, with midpoint values rounded away from zero.
            return Math.Round(dC - ((decimal)sign) * Cn, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Возвращает клиентскую таблицу с проводками Типовой операции
        /// </summary>
        /// <param name="executionDate">Дата выполнения</param>
        /// <param name="periodType">Тип периода</param>
        /// <returns>Клиентская таблица с проводками</returns>
        public TzDataTable GetPostings(DateTime executionDate, TzPeriodType periodType)
        {
            decimal sum = 0;

            TzDataTable postings = new TzDataTable(TzTable.Posting);
            int i = 0;

            foreach (TzRecurrentPosting posting in m_postings)
            {
                i++;

                TzDataRow drPosting = posting.GetPostingDataRow();
                drPosting.Tag = posting.LinkTag;
                postings.Rows.Add(drPosting);

                bool isDebit = posting.IsDebit;
                // isDebit is passed by ref, so the row receives the direction as flipped or kept
                // by GetAmount.
                drPosting[TzPostingFilter.amount].Value = GetAmount(posting.Amount, executionDate, periodType, ref isDebit);
                drPosting[TzPostingFilter.isDebit].Value = isDebit;

                // Tax rows keep their GetAmount result and are left out of the running balance.
                if (drPosting[TzPostingFilter.postingTypeFID].IntValue != (int)TzPostingType.TAX) // НДС
                {
                    if (i < m_postings.Count)
                    {
                        // sum moves down by debit amounts and up by credit amounts, so a positive
                        // sum means credits outweigh debits.
                        sum = sum - (isDebit ? drPosting[TzPostingFilter.amount].DecimalValue : -drPosting[TzPostingFilter.amount].DecimalValue);
                        // The original direction is restored because the amount calculation above
                        // may have flipped it, and the foreign-currency amount must start from the
                        // same input.
                        isDebit = posting.IsDebit;
                        drPosting[TzPostingFilter.fcAmount].Value = GetAmount(posting.FCAmount, executionDate, periodType, ref isDebit);
                    }
                    else
                    {
                        // The last posting, unless it is a tax row, becomes the balancing entry:
                        // |sum|, on the debit side when sum is positive. For example, a single
                        // earlier debit of 60 gives sum -60, so this row becomes a credit of 60.
                        drPosting[TzPostingFilter.amount].Value = Math.Abs(sum);
                        isDebit = sum > 0 ? true : false;
                        drPosting[TzPostingFilter.isDebit].Value = isDebit;
                        // A separate variable is used so that isDebit still holds the balancing
                        // direction for the account choice below.
                        bool fcIsDebit = isDebit;
                        drPosting[TzPostingFilter.fcAmount].Value = GetAmount(posting.FCAmount, executionDate, periodType, ref fcIsDebit);
                    }

                    // An account id of -1 is replaced by the accrual account for a debit and by
                    // the deferral account for a credit.
                    if (posting.AccountFID == -1)
                    {
                        drPosting[TzPostingFilter.accountFID].Value = isDebit ? AccrualAccountFID : DeferralAccountFID;
                    }
                }
            }


            sum = 0;

            bool exist = true;
            List<TzDataRow> vats = new List<TzDataRow>();

            // Walks the rows backwards. vats collects every trailing row up to and including the
            // last non-tax row, and sum then totals only the non-tax rows before that one, using
            // the same sign rule as the first pass.
            for (int j = m_postings.Count - 1; j >= 0; j--)
            {
                TzDataRow datarow = postings.Rows[j];

                if (exist)
                {
                    vats.Add(datarow);
                }
                if (datarow[TzPostingFilter.postingTypeFID].IntValue != (int)TzPostingType.TAX) // НДС
                {
                    bool isDebit = datarow[TzPostingFilter.isDebit].BooleanValue;
                    if (!exist)
                    {
                        sum = sum - (isDebit ? datarow[TzPostingFilter.amount].DecimalValue : -datarow[TzPostingFilter.amount].DecimalValue);
                    }
                    exist = false;
                }

            }
            // vats[0] is the last table row. Each further tax row in vats reduces totalVat, and
            // the non-tax row in vats is reset to |sum| in the direction given by sum.
            decimal totalVat = Math.Abs(sum);
            for (int j = 0; j < vats.Count; j++)
            {
                TzDataRow drVAT = vats[j];
                if (drVAT[TzPostingFilter.postingTypeFID].IntValue == (int)TzPostingType.TAX)
                {
                    if (j > 0) totalVat -= drVAT[TzPostingFilter.amount].DecimalValue;
                }
                else
                {
                    drVAT[TzPostingFilter.amount].Value = Math.Abs(sum);
                    drVAT[TzPostingFilter.isDebit].Value = (sum > 0 ? true : false); ;
                }
            }
            // When only one row was collected it is the non-tax row already set above; otherwise
            // the last row gets the remaining amount.
            if (vats.Count > 1)
            {
                vats[0][TzPostingFilter.amount].Value = Math.Abs(totalVat);
            }
            return postings;
        }

        /// <summary>
        /// Проверяет корректность периода типовой операции
        /// </summary>
        /// <param name="beginDate">Дата начала действия типовой операции</param>
        /// <param name="endDate">Дата окончания действия типовой операции</param>
        /// <returns>Результат проверки</returns>
        public static TzCommandError CheckDates(DateTime beginDate, DateTime endDate)
        {
            // Only the date parts are compared, so equal begin and end days pass.
            if (beginDate.Date > endDate.Date)
                return TzCommandError.RECURRENT_TRANSACTION_END_DATE;

            return TzCommandError.OK;
        }
    }
}
