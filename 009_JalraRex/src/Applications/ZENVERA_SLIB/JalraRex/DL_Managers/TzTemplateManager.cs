/*
 * Imports templates one insert at a time, with duplicate rows removed, and makes template names
 * unique within this manager's run. An empty or blank name becomes a localized "Empty" text and
 * records a TemplateNameEmpty warning. A name seen before gets a #n suffix counted per trimmed
 * name.
 */
using System.Collections.Generic;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    internal class TzTemplateManager : TzTableManager
    {
        #region TzTableManager Members

        internal override TzTable TableEnum
        {
            get { return TzTable.Template; }
        }

        internal override void Init()
        {
            base.Init();
            isRemoveDuplicatedRows = true;
            bulkInsert = false;
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            if (string.IsNullOrEmpty(row[TzTemplateFilter.Name].StringTrimValue))
            {
                row[TzTemplateFilter.Name].Value = TzLocalization.CreateText(520107, "Empty");
                TzCommandError Result = AddError(new TzWarningItem(TzCommandError.TemplateNameEmpty, row));

                // When AddError returns an error, the row stops here instead of going on with the
                // substitute name.
                if (Result != TzCommandError.NoError)
                    return Result;
            }

            string TemplateName = row[TzTemplateFilter.Name].StringTrimValue;
            // Example: three rows named Std become Std, Std#1 and Std#2, since the first stores 0
            // and each later one increments it.
            if (dictElements.ContainsKey(TemplateName))
            {
                dictElements[TemplateName]++;
                row[TzTemplateFilter.Name].Value = $"{TemplateName}#{dictElements[TemplateName]}";
            }
            else
            {
                dictElements.Add(TemplateName, 0);
            }

            return base.OnCheckRow(row);
        }

        #endregion TzTableManager Members

        /// <summary>
        /// Counts of names seen so far, kept for the lifetime of the manager so that suffixes count
        /// across all checked rows.
        /// </summary>
        private Dictionary<string, int> dictElements = new Dictionary<string, int>();
    }
}
