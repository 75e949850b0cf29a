/*
 * Base for transaction views; subclasses name their columns through abstract properties. Entering
 * static mode sets the ordering on the static order column and may set TopValue. Leaving it may
 * move the ordering to the other column. In last-entries mode the criteria are narrowed to the
 * keys listed by GetLastEntriesList.
 */
namespace IxtaVik {
    using System;

    public abstract class TzDataViewTransaction : TzDataView {
        public TzDataViewTransaction(TzTable table, TzDataViewEnum dvEnum, System.Type enumType, TzHelpTopic helpID) :
            base(table, dvEnum, enumType, helpID) {
        }
        protected abstract Enum StaticOrderField { get; }
        protected abstract Enum NotStaticOrderField { get; }
        protected abstract bool SetTopValue { get; }
        protected abstract System.Enum EntyPKEY { get; }

        protected override void OnBeforeStaticValueChanged(bool isStatic) {
            base.OnBeforeStaticValueChanged(isStatic);
            if (isStatic) {//static values
                // TopValue is set only while it is 0, so a nonzero value already present is kept.
                if (TopValue == 0 && SetTopValue) {
                    TopValue = 100;
                }
               SetOrdering(this.StaticOrderField, false);
            } else {
                if (SetTopValue) {
                    TopValue = 0;
                }
                // The ordering moves to the non-static column only when the static column is still
                // ordered and not ascending. Otherwise the current ordering is left as it is.
                if (this[this.StaticOrderField].OrderField.IsOrdered && !this[this.StaticOrderField].OrderField.IsASC) {
                    SetOrdering(this.NotStaticOrderField, true);
                }
            }
        }

        public override void SetCriteriaField(TzCriteria criteria, DateTime dateFrom, DateTime dateUntil) {
            base.SetCriteriaField(criteria, dateFrom, dateUntil);
            if(IsLastEntriesMode) {
                criteria.GroupOperator(TzSQLGroupOperator.AND);//immer
                // this[EntyPKEY].TableEnum maps the view column to its table column, so the IN
                // filter is applied to the table's key.
                criteria.Add(this[EntyPKEY].TableEnum, TzSQLOperator.IN, GetLastEntriesList(), true);
            }
        }
    }
}
