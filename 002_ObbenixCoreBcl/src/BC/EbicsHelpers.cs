using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using LanviRa.BCLogger;
using LanviRa.EBICS;
using SelviRel;

namespace Obbenix.Core.Bcl.BC.EBICSBCManger
{
  /// <summary>
  /// Wertet die heruntergeladenen Auftragsdaten aus: ein ZIP-Container ergibt eine Datei je Eintrag,
  /// sonst sind die Daten eine einzelne XML-Datei
  /// </summary>
  public static class EbicsResponseHelper
  {
    public static async Task HandleResponseDataAsync(EbicsResponse ebicsResponse, string fileID, BCResponse response)
    {
      byte[] data = ebicsResponse.ResponseData?.Data;
      if (data == null || data.Length == 0)
        return;

      foreach (var file in await Task.Run(() => ReadFiles(data)))
      {
        Logger.LogInfo("Received file {0} ({1} characters)", file.Key, file.Value.Length);
        response.ResponseContent.Add(new BCContentFile { ID = fileID, Name = file.Key, Content = file.Value });
      }
    }

    public static List<KeyValuePair<string, string>> ReadFiles(byte[] data)
    {
      var files = new List<KeyValuePair<string, string>>();
      bool isZip = data.Length > 4 && data[0] == 'P' && data[1] == 'K' && data[2] == 3 && data[3] == 4;
      if (!isZip)
      {
        files.Add(new KeyValuePair<string, string>(string.Empty, Decode(data)));
        return files;
      }

      using (var archive = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
      {
        foreach (var entry in archive.Entries)
        {
          if (entry.Length == 0 && entry.FullName.EndsWith("/"))
            continue;
          using (var stream = entry.Open())
          using (var content = new MemoryStream())
          {
            stream.CopyTo(content);
            files.Add(new KeyValuePair<string, string>(entry.FullName, Decode(content.ToArray())));
          }
        }
      }
      return files;
    }

    private static string Decode(byte[] data)
    {
      // UTF-8 mit oder ohne Byte-Order-Mark
      string text = new UTF8Encoding(false).GetString(data);
      return text.Length > 0 && text[0] == '\uFEFF' ? text.Substring(1) : text;
    }
  }

  /// <summary>
  /// Teilt Zeiträume für Download-Aufträge
  /// </summary>
  public static class EbicsDatesHelper
  {
    /// <summary>
    /// Zerlegt den Zeitraum in aufeinanderfolgende Abschnitte von je monthFactor Monaten
    /// </summary>
    public static List<Tuple<DateTime, DateTime>> SplitByMonthFactor(DateTime dateFrom, DateTime dateUntil, int monthFactor)
    {
      if (monthFactor < 1)
        throw new ArgumentOutOfRangeException(nameof(monthFactor));

      var ranges = new List<Tuple<DateTime, DateTime>>();
      DateTime start = dateFrom.Date;
      DateTime end = dateUntil.Date;
      while (start <= end)
      {
        DateTime rangeEnd = start.AddMonths(monthFactor).AddDays(-1);
        if (rangeEnd > end)
          rangeEnd = end;
        ranges.Add(Tuple.Create(start, rangeEnd));
        start = rangeEnd.AddDays(1);
      }
      return ranges;
    }
  }
}
