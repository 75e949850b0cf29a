/*
 * Wraps a FilterEnum value and gives it display text through ToString, which looks the text up
 * with TzLocalization.GetEnumText.
 */
using System;
using System.Windows.Forms;
using PelvaTor.Forms;
using TelbeNix;
using PelriDor;
using DradaVel;
using IxtaVik;

namespace PelvaTor
{
    internal class FilterEnumItem
    {
        /// <summary>
        /// Set only in the constructor, so the wrapped value stays fixed for the item's lifetime.
        /// </summary>
        public FilterEnum Enum { get; private set; }

        public FilterEnumItem(FilterEnum fEnum)
        {
            Enum = fEnum;
        }

        public override string ToString()
        {
            return TzLocalization.GetEnumText(Enum, false);
        }
    }
}
