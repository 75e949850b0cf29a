/*
 * Declares a settable CommandOK success flag and a Details text.
 */
namespace SelviRel
{
    public interface IBCResult
    {
        bool CommandOK { get; set; }

        string Details { get; set; }
    }
}
