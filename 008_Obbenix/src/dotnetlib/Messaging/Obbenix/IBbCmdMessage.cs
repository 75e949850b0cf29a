/*
 * Contract for command messages, which record who created the command.
 */
namespace IxteRio.Messaging.Obbenix
{
    public interface IBbCmdMessage
    {
        string CommandCreator { get; set; }

    }
}
