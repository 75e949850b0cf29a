/*
 * Wraps a TzColumnType so that ToString gives its display text. The base class returns an empty
 * string for None and localized text for Code. For any other type it returns the enum member name.
 * The subclass sets the type to Month or Quoter from a flag and stores a date range and an index.
 * It shows Month as the month name and year of the start date, and Quoter as localized text built
 * from the index.
 */
using System;


namespace PelvaTor
{
    internal class TzColumnTypeValue
    {
        protected TzColumnType columnType;
        public TzColumnType ColumnType
        {
            get { return this.columnType; }
        }

        public TzColumnTypeValue(TzColumnType columnType)
        {
            this.columnType = columnType;
        }
        public override string ToString()
        {
            switch (this.ColumnType)
            {
                case TzColumnType.None:
                    return "";
                case TzColumnType.Code:
                    return IxtaVik.TzLocalization.CreateText(82204, "Code");
                // Any type without its own case falls back to the enum member name.
                default:
                    return this.ColumnType.ToString();
            }
        }
    }

    internal class TzColumnTypeValueMonthQuoter : TzColumnTypeValue
    {
        private DateTime dateFrom = DateTime.MinValue;
        private DateTime dateUntil = DateTime.MinValue;
        private int index = -1;

        public int Index
        {
            get { return this.index; }
        }
        public DateTime DateFrom
        {
            get { return this.dateFrom; }
        }
        public DateTime DateUntil
        {
            get { return this.dateUntil; }
        }

        /// <summary>
        /// When isMonth is true the type is Month, and when it is false the type is Quoter. The
        /// type alone chooses which format ToString uses.
        /// </summary>
        public TzColumnTypeValueMonthQuoter(bool isMonth, DateTime dateFrom, DateTime dateUntil, int index):base(isMonth ? TzColumnType.Month : TzColumnType.Quoter)
        {
            this.dateFrom = dateFrom;
            this.dateUntil = dateUntil;
            this.index = index;
        }

        public override string ToString()
        {
            if (this.ColumnType == TzColumnType.Month)
            {
                // Only dateFrom is shown. The month name follows the current culture, and
                // dateUntil and index are ignored here.
                return this.dateFrom.ToString("MMMM yyyy");
            }
            else
            {
                // The index fills the {0} placeholder, and neither date appears in this text.
                return IxtaVik.TzLocalization.CreateText(82205, "Quarter{0}", this.index.ToString());
            }
        }
    }
}
