/*
 * Passes its object-typed document straight to camt_054_001Manager, adding nothing.
 */
namespace ZALVILIX
{
    public class camt_054_001_08Manager : camt_054_001Manager
    {
        public camt_054_001_08Manager(object document): base(document)
        {
        }
    }
}
