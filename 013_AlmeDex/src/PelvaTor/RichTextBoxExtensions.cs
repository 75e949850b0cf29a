/*
 * Extension methods that append text to the end of a RichTextBox in a given color, optionally
 * bold, with one variant prefixed by a gray local timestamp.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaTor
{
    public static class RichTextBoxExtensions
    {
        public static void AppendTimeText(this RichTextBox box, string text, bool newLine = false)
        {
            box.AppendTimeText(text, Color.Black, false, newLine);
        }

        public static void AppendTimeText(this RichTextBox box, string text, Color color, bool withStyle = false, 
                                    bool newLine = false)
        {
            // The prefix has the form [yyyy.MM.dd HH:mm:ss] in local time and is always gray and
            // regular.
            box.AppendText("[" + DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss") + "] ", Color.Gray, false, false);
            box.AppendText(text, color, withStyle, newLine);
        }

        public static void AppendText(this RichTextBox box, string text, Color color, bool withStyle = false,
                                    bool newLine = false)
        {
            if (newLine)
            {
                text += Environment.NewLine;
            }
            // Collapsing the selection at the end makes the color and font apply only to the
            // appended text.
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;

            box.SelectionColor = color;
            box.SelectionFont = new Font(box.Font, withStyle ? FontStyle.Bold : FontStyle.Regular);
            // This resolves to the control's own AppendText, since instance methods take
            // precedence over extensions.
            box.AppendText(text);
            // The selection formatting is reset so later text does not inherit it.
            box.SelectionColor = box.ForeColor;
            box.SelectionFont = box.Font;
        }
    }
}
