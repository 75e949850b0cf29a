/*
 * Describes one schema field by name and key flag, with a description text pack, its type as a
 * string, an order, allowed values and a digit limit.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ObjectFieldSchemaContract{
        public string Name;
        public bool IsKey;
        public CultureStringPackContract Description;
        public string FieldType;
        public int Order;
        public string[] PossibleValues;
        public int MaxNumberDigits;
        public bool IsTranslateAble;
    }
}
