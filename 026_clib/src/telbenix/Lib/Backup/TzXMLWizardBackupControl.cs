/*
 * Defines a backup wizard control that differs from its base only in the name it sets.
 */
using System.Windows.Forms;
using IxtaVik;
using PelriDor;

namespace TelbeNix
{
    public class TzXMLWizardBackupControl : TzXMLWizardControl
    {
        public TzXMLWizardBackupControl() : base()
        {
            Name = "xml_Backup";
        }
    }  
}
