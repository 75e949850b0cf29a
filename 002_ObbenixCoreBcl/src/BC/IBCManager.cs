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

  IBCResult Disconnect();

  Task<IBCResponse> GetFilesRequestAsync(IBCRequest request);

  Task<IBCResponse> SendFilesRequestAsync(IBCRequest request);
}
