namespace EvriFen.Properties
{
    using System;

    /// <summary>
    /// Bilder des Update-Managers (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("EvriFen.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap ObbenixLogo
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ObbenixLogo"); }
        }

        internal static System.Drawing.Bitmap line
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("line"); }
        }
    }
}
