using System.Runtime.InteropServices;

namespace DradaVel.DataView
{
    /// <summary>
    /// Definition of a Order Field
    /// </summary>
    [ComVisible(false)]
    public class OrderField : Field
    {
        /// <summary>
        /// Ordering is on
        /// </summary>
        public bool Ordered { get; set; }

        /// <summary>
        /// Is ordered in assending order
        /// </summary>
        public bool IsAscending { get; set; }
    }
}
