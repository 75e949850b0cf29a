/*
 * Attribute read from a view item's enum value to find its table column. An argument that is not
 * an Enum is stored as null.
 */
namespace IxtaVik {
    using System;

    public class TzItemAttribute : Attribute {
        private Enum m_itemEnum;
        public TzItemAttribute(object itemEnum) {
            m_itemEnum = itemEnum as Enum;
        }
        public Enum Enum { get { return m_itemEnum; } }
    }
}
