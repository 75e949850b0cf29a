/*
 * Extends the login control with lookups over its inherited file settings, treating each entry as
 * base-list settings so that callers can list them and read one list's field values by its ListID.
 */
using System.Linq;

namespace TelbeNix
{
    public class DMSBaseListLoginControl : DMSLoginControl
    {
        private System.ComponentModel.IContainer components;

        protected DMSBaseListLoginControl()
        {
            InitializeComponent();
        }

        public DMSBaseListLoginControl(IxtaVik.IQueryManager queryManager, DMSProfileSettings settings = null)
            : base(queryManager, settings)
        {
            InitializeComponent();
        }

        public System.Collections.Generic.List<BaseListDMSFileSettingsBase> GetLists()
        {
            // The as cast turns an entry of another type into null rather than throwing, so the
            // result keeps one item per setting.
            return _fileSettings.Select(fs => fs as BaseListDMSFileSettingsBase).ToList();
        }

        public System.Collections.Generic.List<FieldValue> GetFields(BaseListDMSFileSettingsBase list)
        {
            var lFSettings = _fileSettings.Where(fs => (fs as BaseListDMSFileSettingsBase).ListID == list.ListID).ToList();
            // No setting with that ListID yields an empty list; Single below throws if two or more
            // share it.
            if (lFSettings.Count == 0)
            {
                return new System.Collections.Generic.List<FieldValue>();
            }
            return (lFSettings.Single() as BaseListDMSFileSettingsBase).FieldValues;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
