/*
 * Adds a typed ID to TzDataRow. Reset returns ID to default(T), which is 0 for int or Guid.Empty
 * for Guid, before the base reset runs.
 */
namespace TelneZa
{
    public class TzDataRow<T> : TzDataRow where T: struct
    {
        virtual public T ID { get; set; } = default(T);

        public override void Reset()
        {
            ID = default(T);
            base.Reset();
        }
    }
}
