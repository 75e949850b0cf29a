/*
 * Declares readable and settable ID, Name and string Content properties.
 */
namespace SelviRel
{
    public interface IBCContentFile
    {
        string ID { get; set; }

        string Name { get; set; }

        string Content { get; set; }
    }
}
