namespace ZenveRa.Properties
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    // Nur der Eintrag, den TzSQLManager.GetScript liest: das Skript, das eine neue Obbenix-Datenbank anlegt
    // (Resources.resx verweist auf Resources/Obbenix.sql).
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0"), DebuggerNonUserCode]
    internal class Resources
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("ZenveRa.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string Obbenix
        {
            get
            {
                return ResourceManager.GetString("Obbenix", resourceCulture);
            }
        }
    }
}
