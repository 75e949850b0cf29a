/*
 * Imports template records with duplicate rows removed and bulk insert on, remapping each record's
 * template Guid to the id that template has in the target database; a record whose template has no
 * mapping fails with TemplateRecordWrongTemplateFID. Update and use hooks just pass through to the
 * base class.
 */
using System;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    internal class TzTemplateRecordManager : TzTableManager
    {
        #region TzTableManager Members

        internal override TzTable TableEnum
        {
            get { return TzTable.TemplateRecord; }
        }

        internal override void Init()
        {
            base.Init();
            isRemoveDuplicatedRows = true;
            bulkInsert = true;
        }

        internal override TzCommandError OnCheckRow(TzDataRow row)
        {
            Guid templateID = row[TzTemplateRecordFilter.TemplateFID].GuidValue;
            Guid dbTemplateID = Guid.Empty;
            // dbTemplateID starts as Guid.Empty and is only written to the row when FindID
            // succeeds.
            if (parent.FindID(TzTable.Template, templateID, ref dbTemplateID))
                row[TzTemplateRecordFilter.TemplateFID].Value = dbTemplateID;
            else
                return TzCommandError.TemplateRecordWrongTemplateFID;

            return base.OnCheckRow(row);
        }

        internal override TzCommandError OnUpdateRow(object dbID, TzDataRow row)
        {
            return base.OnUpdateRow(dbID, row);
        }

        internal override TzCommandError OnUseRow(object sourceID, object dbID)
        {
            return base.OnUseRow(sourceID, dbID);
        }

        #endregion TzTableManager Members
    }
}
