using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace PelriDor
{
  /// <summary>
  /// Fensterfunktionen, mit denen TzGridReadOnly sein Edit-Control über die Zelle legt und einen Klick darauf auslöst.
  /// Über die WinForms-Controls geführt statt über user32, damit es auch ohne Windows (Mono) läuft.
  /// </summary>
  public static class NativeWindowMethods
  {
    public static bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint)
    {
      Control control = Control.FromHandle(hWnd);
      if (control == null)
        return false;
      control.Bounds = new Rectangle(x, y, width, height);
      if (repaint)
        control.Invalidate();
      return true;
    }

    /// <summary>Löst einen Klick mit der linken Maustaste an der Stelle point des Controls aus.</summary>
    public static void GenerateButtonClick(Point point, IntPtr hWnd)
    {
      Control control = Control.FromHandle(hWnd);
      if (control == null)
        return;
      MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
      onClick.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
    }
  }
}
