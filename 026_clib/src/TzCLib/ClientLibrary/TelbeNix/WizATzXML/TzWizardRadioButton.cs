/*
 * A radio button that stores a wizard type, so each option on a wizard page carries the action it
 * stands for.
 */
using PelriDor;


namespace TelbeNix
{
    public class TzWizardRadioButton : TzRadioButton
    {
        private TzXMLWizardType m_wizardType;

        public TzXMLWizardType WizardType
        {
            get
            {
                return m_wizardType;
            }
            set
            {
                m_wizardType = value;
            }
        }
    }
}
