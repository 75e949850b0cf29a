/*
 * Payment view whose sort and key columns are found by scanning its items in the constructor
 * rather than being fixed. The transaction base class then uses them for ordering and last-entries
 * filtering. The static-mode hook also sets both range values on the docDate column.
 */
namespace IxtaVik {
    using System;

    public class TzDataViewPayment : TzDataViewTransaction {
        private Enum m_staticOrderFiled = null;
        private Enum m_nonStaticOrderFiled = null;
        private Enum m_entryPKEY = null;
        public TzDataViewPayment(TzTable table, TzDataViewEnum dvEnum, Type enumType, TzHelpTopic helpID)
            : base(table, dvEnum, enumType, helpID) {
            // A foreign item mapped to docDate becomes the non-static order field, and one mapped
            // to modifyDate becomes the static one. A local item mapped to tpyID becomes the entry
            // key. A column with no match stays null, and a later match overwrites an earlier one.
            foreach(TzDataViewItem item in this) {
                if (item.IsForeign) {
                    if ((TzPaymentFrnFilter)item.TableEnum == TzPaymentFrnFilter.docDate) {
                        m_nonStaticOrderFiled = item.ItemEnum;
                    } else if ((TzPaymentFrnFilter)item.TableEnum == TzPaymentFrnFilter.modifyDate) {
                        m_staticOrderFiled = item.ItemEnum;
                    }
                } else {
                    if ((TzPaymentFilter)item.TableEnum == TzPaymentFilter.tpyID) {
                        m_entryPKEY = item.ItemEnum;
                    }
                }
            }
        }

        protected override Enum StaticOrderField {
            get { return m_staticOrderFiled; }
        }

        protected override Enum NotStaticOrderField {
            get { return m_nonStaticOrderFiled; }
        }

        protected override System.Enum EntyPKEY {
            get { return this.m_entryPKEY; }
        }

        protected override bool SetTopValue {
            get { return false; }
        }

        protected override void OnBeforeStaticValueChanged(bool isStatic) {
            base.OnBeforeStaticValueChanged(isStatic);
            if (isStatic) {//static values
                // This runs after the base hook has set the static ordering, so the range values
                // are added on top of that ordering.
                this[m_nonStaticOrderFiled].CriteriaField.FirstValue = "</</<";
                this[m_nonStaticOrderFiled].CriteriaField.LastValue = ">/>/>";
            }
        }
    }
}
