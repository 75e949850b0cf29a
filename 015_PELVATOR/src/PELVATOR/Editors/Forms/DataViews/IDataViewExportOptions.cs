/*
 * Read-only export options: a compatibility check flag, a VAT start date, a filter and a document
 * handling kind.
 */
namespace PelvaTor
{
  using System;

  using IxtaVik;

  public interface IDataViewExportOptions
  {
    bool checkCompatibility { get; }

    DateTime date_vatFrom { get; }

    TzFilter ignoreFilter { get; }
    TzDocHandlingKind docHandlingKind { get; }
  }
}
