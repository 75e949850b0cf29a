/*
 * Attribute that attaches a help URL string to the element it marks.
 */
using System.Windows.Forms;

namespace IxtaVik
{
    public class TzHelpAttribute : System.Attribute
    {
        public string Url { get; set; }

        public TzHelpAttribute(string url)
        {
            this.Url = url;
        }
    }
}
