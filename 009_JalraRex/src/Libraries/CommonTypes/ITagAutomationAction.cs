/*
 * Extends IAutomationAction with a settable, untyped Tag object.
 */
namespace RenvaVex
{
    public interface ITagAutomationAction : IAutomationAction
    {
        object Tag { get; set; }
    }
}
