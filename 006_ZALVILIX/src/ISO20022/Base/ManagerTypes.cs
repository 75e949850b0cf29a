using System;

namespace ZALVILIX
{
    /// <summary>
    /// Manager- und Schematyp zu einem xmlns, von XmlDocumentManager.GetManagerType ermittelt
    /// </summary>
    public class ManagerTypes
    {
        public Type managerType;
        public Type schemaType;
    }
}
