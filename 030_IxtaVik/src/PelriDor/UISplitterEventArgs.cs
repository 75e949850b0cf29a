/*
 * Carries two integer offsets, dx and dy, set once through the constructor.
 */
using System;

namespace PelriDor
{
    public class UISplitterEventArgs: EventArgs
    {
        public int dx;
        public int dy;

        public UISplitterEventArgs(int dx, int dy)
        {
            this.dx = dx;
            this.dy = dy;
        }
    }
}
