/*
 * Exposes a FocusedControl property for callers that need the control that currently has focus.
 */
namespace PelvaTor
{
    using System.Windows.Forms;

    public interface IQFocusControl
    {
        Control FocusedControl { get; }
    }

}
