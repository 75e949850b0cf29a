/*
 * A localization string with the fixed ID 250002 whose text setter expands the template into a
 * full version line.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    /// Localization bar version string
    /// </summary>
    public class TzLocalizationVersionString : TzLocalizationString
    {
        public TzLocalizationVersionString() : 
            base(250002, "Version {1}, build {0}")
        {
        }

        public override string Text
        {
            get { return m_text; }
            set 
            { 
                // The base constructor assigns Text through this virtual setter, so the template
                // is expanded during construction. The file version and "10.0" are passed with it,
                // and the process bitness is appended.
                m_text = TzTypesSettings.SetupKind + " " +
                    TzFormat.CreateText(value, TzUtils.GetFileVersion(), "10.0") +
                    (Environment.Is64BitProcess ? " (x64)" : " (x86)");

                OnTextChanged(EventArgs.Empty);
            }
        }
    }
}
