using System.Runtime.InteropServices;

namespace DradaVel.DataView
{
    /// <summary>
    /// Definition of a Select Field
    /// </summary>
    [ComVisible(false)]
    public class SelectField : Field
    {
    }
}
