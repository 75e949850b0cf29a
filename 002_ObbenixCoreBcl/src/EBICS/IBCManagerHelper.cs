/*
 * Extension helpers on IBCManager that open a file as an XML document manager and check whether a
 * manager type is, or derives from, a given type.
 */
using System;
using ZALVILIX;

namespace SelviRel;

public static class IBCManagerHelper
{
  public static DocumentManager GetManager(this IBCManager m, string file)
  {
    var manager = XmlDocumentManager.CreateXmlDocumentManager(file);
    if (manager == null)
      throw new ArgumentException("Unsupported file format");
    return manager;
  }

  public static bool IsOfDocumentType<T>(this IBCManager m, DocumentManager manager)
  {
    return IsOfDocumentType<T>(m, manager.GetType());
  }

  public static bool IsOfDocumentType<T>(this IBCManager m, Type managerType)
  {
    // True for T itself or a class derived from it; an interface T that the type only implements
    // gives false.
    return managerType.Equals(typeof(T)) || managerType.IsSubclassOf(typeof(T));
  }
}
