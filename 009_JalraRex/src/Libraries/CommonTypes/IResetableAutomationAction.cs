/*
 * Extends IAutomationAction with a parameterless Reset call.
 */
namespace RenvaVex
{
    public interface IResetableAutomationAction : IAutomationAction
    {
        void Reset();
    }
}
