using System;
using System.Threading.Tasks;

namespace SelviRel;

/// <summary>
/// Verbindung zu einer Bank (EBICS oder SFTP): Dateien senden und abholen
/// </summary>
public interface IBCManager : IDisposable
{
  bool IsConnected { get; }

  IBCResult Connect(IBCServerSettings settings, PublicSettings publicSettings);

  /// <summary>Verbindung mit den Vorgaben der öffentlichen Einstellungen (ReportRetreiver holt nur Auszüge)</summary>
  IBCResult Connect(IBCServerSettings settings);

  IBCResult Disconnect();

  Task<BCResponse> GetFilesRequestAsync(IBCRequest request);

  Task<IBCResponse> SendFilesRequestAsync(IBCRequest request);
}
