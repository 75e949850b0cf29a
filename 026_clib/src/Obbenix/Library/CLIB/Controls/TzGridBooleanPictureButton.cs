using System.Drawing;

namespace PelriDor
{
    /// <summary>
    /// Bildknopf einer Ja/Nein-Spalte (z.B. "hat Dokument"): zeigt sein Bild nur, wo der Wert der Zelle wahr ist.
    /// </summary>
    public class TzGridBooleanPictureButton : TzGridPictureButton, IControlsInfo
    {
        public new void Draw(Graphics g, Rectangle DisplayRectangle, object value, Font font, Color foreColor, Color backColor, bool editable)
        {
            if (value is bool && (bool)value)
                base.Draw(g, DisplayRectangle, null, font, foreColor, backColor, editable);
        }
    }
}
