/*
 * Four server service commands numbered consecutively from 128: Start, Stop, Restart, Check.
 */
namespace IxtaVik
{
    public enum TzServerServiceCommands
    {
        Start = 128,
        Stop = 129,
        Restart = 130,
        Check = 131
    }
}
