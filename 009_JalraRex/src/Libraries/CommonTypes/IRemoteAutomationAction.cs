/*
 * Extends IAutomationAction with execution against a TzNetClient, returning a TzCommandError.
 */
using JalraRex;
using IxtaVik;

namespace RenvaVex
{
    public interface IRemoteAutomationAction : IAutomationAction
    {
        TzCommandError OnExecute(TzNetClient TZ_CI, IActionSettings settings);
    }
}
