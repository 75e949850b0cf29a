/*
 * Three importer states START, PROCESS and STOP, numbered 0 to 2.
 */
namespace IxtaVik
{
    public enum TzImporterState
    {
        START,
        PROCESS,
        STOP
    }
}
