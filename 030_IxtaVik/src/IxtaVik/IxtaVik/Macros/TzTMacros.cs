/*
 * A [Flags] enum whose single member, ET_ARITHMETIC, is bit 0x0001.
 */
using System;
using Microsoft.Win32;

namespace IxtaVik
{
  [Flags]
  public enum ExpressionTypePolish
  {
    ET_ARITHMETIC = 0x0001
  }
}
