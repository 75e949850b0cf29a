/*
 * A parameter is appended after the localized label text with a space between them. Setting Param
 * rebuilds Text from m_Text.Text, and localization updates go through the same formatting.
 */
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	public class TzParamLabel : TzLabel
	{
        private string param;

        public string Param
        {
            get { return param; }
            set 
            {
                param = value;
                OnLocalizeString(m_Text.Text);
            }
        }
        void OnLocalizeString(string text)
        {
            if (string.IsNullOrEmpty(param))
            {
                this.Text = text;
                return;
            }

            // For example, text "Speed" and param "5" give "Speed 5", while a null or empty param
            // leaves the text alone.
            this.Text = string.Format("{0} {1}", text, param);
        }
        protected override void Text_LocalizeString(object sender, TzLocalizeEventArgs args)
        {
            OnLocalizeString(args.Text);
        }
    }
}
