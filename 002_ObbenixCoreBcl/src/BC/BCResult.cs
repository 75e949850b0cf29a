using System;
using System.Collections.Generic;

namespace SelviRel;

/// <summary>
/// Ergebnis eines Befehls an die Bank
/// </summary>
public class BCResult : IBCResult
{
  public bool CommandOK { get; set; }

  public string Details { get; set; }
}

/// <summary>
/// Ergebnis mit den von der Bank erhaltenen Dateien
/// </summary>
public class BCResponse : BCResult, IBCResponse
{
  public List<IBCContentFile> ResponseContent { get; set; } = new List<IBCContentFile>();
}

/// <summary>
/// Anfrage an die Bank: zu sendende Dateien oder abzuholende Dokumentarten mit Zeitraum
/// </summary>
public class BCRequest : IBCRequest
{
  public DateTime? DateFrom { get; set; }

  public DateTime? DateUntil { get; set; }

  public List<Type> Managers { get; set; } = new List<Type>();

  public List<IBCContentFile> RequestContent { get; set; } = new List<IBCContentFile>();
}

/// <summary>
/// Eine gesendete oder erhaltene Datei
/// </summary>
public class BCContentFile : IBCContentFile
{
  public string ID { get; set; }

  public string Name { get; set; }

  public string Content { get; set; }
}
