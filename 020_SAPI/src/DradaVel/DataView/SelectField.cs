/*
 * Names a field to show in the result and adds nothing to Field's Name.
 */
using System.Runtime.InteropServices;

namespace DradaVel.DataView
{
    [ComVisible(false)]
    public class SelectField : Field
    {
        public SelectField()
        {
        }
    }
}
