/*
 * When the reminder view switches to static values, it runs the base handling and then forces the
 * isPrinted criterion to false.
 */
namespace IxtaVik {
    public class TzDataViewReminder : TzDataView {
        public TzDataViewReminder()
            : base(TzTable.Reminder, TzDataViewEnum.Reminder, typeof(TzReminderDataView), TzHelpTopic.Debitoren_dunning_run) {
        }

        protected override void OnBeforeStaticValueChanged(bool isStatic) {
            base.OnBeforeStaticValueChanged(isStatic);
            if (isStatic) {//static values
                this[TzReminderDataView.isPrinted].CriteriaField.SingleValue = false;
            }
        }
    }
}
