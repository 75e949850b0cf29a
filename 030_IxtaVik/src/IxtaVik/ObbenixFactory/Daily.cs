/*
 * Holds one day-interval count in a small value-type struct.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using RenvaVex;
using TelbeNix;

namespace IxtaVik
{
  struct Daily
  {
    /// <summary>
    /// Unsigned 16-bit, so values range from 0 to 65535.
    /// </summary>
    public UInt16 DaysInterval;
  }
}
