/*
 * Exchanges banking files over EBICS for one connection. Connect builds a client from the server
 * settings and keeps the public settings, and every later call reads its configuration back
 * through the Settings property, which is cast from that client. GetFilesRequestAsync downloads
 * camt.053, camt.054 and pain.002 files for each requested manager and date range.
 * SendFilesRequestAsync uploads pain.001 or pain.008 content as one order per file. Both paths
 * choose order type, file format and service parameters by document type, then GetDownloadOrder or
 * GetUploadOrder pick the order class from the order type and the EBICS version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using LanviRa.EBICS;
using Obbenix.Core.Bcl.BC.EBICSBCManger;
using ZALVILIX;
using LanviRa.BCLogger;
namespace SelviRel;

/// <summary>
/// BC Manager for EBICS Server
/// Recreates EBICS Client when the "Connect" method is called
/// </summary>
public class EBICSServerManager : IBCManager, IDisposable
{
  #region Private Fields

  // Settings of the Banking Connection
  private EBICSServerSettings? Settings => _ebicClient.ServerSettings as EBICSServerSettings;


  //Ebics Client
  private EBICSClient _ebicClient;
  /// <summary>
  /// Read only when service parameters are auto-detected, to derive the message version; Connect
  /// sets it.
  /// </summary>
  private PublicSettings _publicSettings;
  #endregion Private Fields

  /// <summary>
  /// Stays true once Connect has run, because no method here clears the client.
  /// </summary>
  public bool IsConnected => _ebicClient != null;

  public EBICSServerManager()
  {
  }

  /// <summary>
  /// Each call replaces the client, so later requests use the newest settings. The result always
  /// reports success, because nothing here contacts the bank.
  /// </summary>
  public IBCResult Connect(IBCServerSettings settings, PublicSettings publicSettings)
  {
    // Create EBICS Client
    var serverSettings = settings as EBICSServerSettings;
    _ebicClient = new EBICSClient(serverSettings, new EbicsHttpTransactionSender(serverSettings?.GetServerUrl()));
    _publicSettings = publicSettings;
    return new BCResult() { CommandOK = true };
  }

  public IBCResult Connect(IBCServerSettings settings)
  {
    // Passes default public settings, so auto-detected versions follow the defaults of
    // PublicSettings.
    return Connect(settings, new PublicSettings());
  }

  /// <summary>
  /// Reports success without touching the client.
  /// </summary>
  public IBCResult Disconnect()
  {
    return new BCResult()
    {
      CommandOK = true,
    };
  }

  /// <summary>
  /// Call for Dispose
  /// </summary>
  public void Dispose()
  {
  }

  public async Task<BCResponse> GetFilesRequestAsync(IBCRequest request)
  {
    // Checked first because Settings and SendOrderAsync both go through the client.
    if (_ebicClient == null)
    {
      throw new Exception("Not connected");
    }

    var response = new BCResponse();
    bool anyRequestFailed = false;
    LogInfo("GetFilesRequestAsync called. ManagersCount={0}, DateFrom={1}, DateUntil={2}, RequestContentCount={3}",
            request?.Managers?.Count ?? 0, request?.DateFrom?.ToString() ?? "<null>", request?.DateUntil?.ToString() ?? "<null>", request?.RequestContent?.Count ?? 0);


    //Download Files
    foreach (var manager in request.Managers)
    {
      EbicsOrder? order = null;

      string orderType;
      string fileFormat;
      LanviRa.EBICS.ServiceParams serviceParams;
      // Only the three download types are accepted. Any other manager throws and aborts the whole
      // call, even after earlier managers already returned files.
      if (manager.Equals(typeof(camt_053_001Manager)))
      {
        orderType = Settings.camt53OrderType;
        fileFormat = Settings.camt53FileFormat;
        serviceParams = GetServiceParams(typeof(camt_053_001Manager));
      }
      else if (manager.Equals(typeof(camt_054_001Manager)))
      {
        orderType = Settings.camt54OrderType;
        fileFormat = Settings.camt54FileFormat;
        serviceParams = GetServiceParams(typeof(camt_054_001Manager));
      }
      else if (manager.Equals(typeof(pain_002_001Manager)))
      {
        orderType = Settings.pain002OrderType;
        fileFormat = Settings.pain002FileFormat;
        serviceParams = GetServiceParams(typeof(pain_002_001Manager));
      }
      else
        throw new ArgumentException("Unsupported file format");

      LogInfo("Processing manager={0}, orderType={1}, fileFormat={2}, service={3}", manager?.Name ?? manager?.ToString() ?? "<unknown>", orderType, fileFormat, serviceParams?.ServiceName ?? "<null>");

      // Build the list of date ranges to request. If both dates are provided, split into monthly ranges.
      var ranges = new List<(DateTime? from, DateTime? until)>();
        // Both dates are needed for splitting. With only one date the code falls back to a single
        // range with both dates null.
        if (request.DateFrom != null && request.DateUntil != null)
      {
        // The month factor of 1 is passed to the helper, and each pair it returns becomes a
        // separate order below.
        var split = EbicsDatesHelper.SplitByMonthFactor(request.DateFrom.Value, request.DateUntil.Value, 1);
        foreach (var r in split)
          ranges.Add((r.Item1, r.Item2));
        LogInfo("Date range split into {0} ranges using monthFactor={1}", ranges.Count, 1);
      }
      else
      {
        // no date range provided, single request with nulls
        ranges.Add((null, null));
        LogInfo("No date range provided, will perform single request with null dates");
      }

      // File ID is taken from the first request content, if any
      string fileID = string.Empty;
      // The same ID is passed with every manager and every range, not once per file.
      if (request.RequestContent != null && request.RequestContent.Count > 0)
        fileID = request.RequestContent[0].ID;

      foreach (var range in ranges)
      {
        LogInfo("Preparing order. manager={0}, fileID={1}, dateFrom={2}, dateUntil={3}", manager?.Name ?? "<unknown>", fileID, range.from?.ToString() ?? "<null>", range.until?.ToString() ?? "<null>");
        // The order type alone does not decide the order class: for H005 and later, non-FDL types
        // become BTD orders driven by serviceParams.
        order = GetDownloadOrder(orderType, range.from, range.until, fileFormat, serviceParams);

        EbicsResponse? ebicsResponse = null;
        try
        {
          LogInfo("Sending order. OrderType={0}, IsUpload={1}", orderType, order.IsUpload);
          ebicsResponse = await _ebicClient.SendOrderAsync(order, false);
          LogInfo("Received response. ReturnCodeOK={0}, ReturnCodeText={1}, Commited={2}, ResponseDataPresent={3}", ebicsResponse?.ReturnCode?.OK ?? false, ebicsResponse?.ReturnCode?.Text ?? "<null>", ebicsResponse?.Commited ?? false, ebicsResponse?.ResponseData?.Data != null);
          // Overwritten for each range, so it reflects only the latest order. A null response
          // throws here and is handled by the catch as a failure.
          response.CommandOK = ebicsResponse.ReturnCode != null && ebicsResponse.ReturnCode.OK;
          if (!response.CommandOK)
            anyRequestFailed = true;
        }
        catch (Exception ex)
        {
          LogError("Request failed for manager={0}, fileID={1}, dateFrom={2}, dateUntil={3}: {4}\n{5}", manager?.Name ?? "<unknown>", fileID, range.from?.ToString() ?? "<null>", range.until?.ToString() ?? "<null>", ex.Message, ex.ToString());
          anyRequestFailed = true;
          // Logs the failure and moves on to the next range, so one failing month does not stop
          // the rest.
          continue;
        }

        if (!response.CommandOK)
        {
          LogInfo("Request not successful. Skipping processing. ReturnText={0}", ebicsResponse?.ReturnCode?.Text ?? "<null>");
        }
        else if (!order.IsUpload && ebicsResponse.Commited && ebicsResponse.ResponseData != null)
        {
          LogInfo("Processing response data. fileID={0}, responseDataLength={1}", fileID, ebicsResponse.ResponseData.Data?.Length ?? 0);
          // Only committed download responses with data reach the helper, which receives the
          // shared response and the file ID.
          await EbicsResponseHelper.HandleResponseDataAsync(ebicsResponse, fileID, response);
        }
        else
        {
          LogInfo("No response data to process or order is upload. IsUpload={0}, Commited={1}, ResponseDataPresent={2}", order.IsUpload, ebicsResponse?.Commited ?? false, ebicsResponse?.ResponseData?.Data != null);
        }
      }

      order = null;
    }

    // A single failure anywhere wins over later successes. For example, with three ranges where
    // the second throws, the third still sets CommandOK true, and this line resets it to false.
    if (anyRequestFailed)
      response.CommandOK = false;

    LogInfo("GetFilesRequestAsync finished. CommandOK={0}, ResponseContentCount={1}", response.CommandOK, response.ResponseContent.Count);

    return response;
  }

  /// <summary>
  /// Only pain.001 and pain.008 can be uploaded; any other manager throws.
  /// </summary>
  private string GetOrderType(DocumentManager manager)
  {
    if (this.IsOfDocumentType<pain_001_001Manager>(manager))
    {

      return Settings.pain001OrderType;
    }
    else if (this.IsOfDocumentType<pain_008_001Manager>(manager))
    {
      return Settings.pain008OrderType;
    }

    throw new ArgumentException("Unsupported file format");
  }


  private string GetFileFormat(DocumentManager manager)
  {
    if (this.IsOfDocumentType<pain_001_001Manager>(manager))
    {
      return Settings.pain001FileFormat;
    }
    else if (this.IsOfDocumentType<pain_008_001Manager>(manager))
    {
      return Settings.pain008FileFormat;
    }

    throw new ArgumentException("Unsupported file format");
  }

  /// <summary>
  /// Looks up the configured parameters for the document type and lets MergeSettings decide whether
  /// to replace the version.
  /// </summary>
  private ServiceParams GetServiceParams(Type managerType)
  {
    if (this.IsOfDocumentType<pain_001_001Manager>(managerType))
    {
      return MergeSettings(Settings.Pain001ServiceParams, managerType, Settings.AutoDetectPain001Params);
    }
    else if (this.IsOfDocumentType<pain_008_001Manager>(managerType))
    {
      return MergeSettings(Settings.Pain008ServiceParams, managerType, Settings.AutoDetectPain008Params);
    }
    else if (this.IsOfDocumentType<pain_002_001Manager>(managerType))
    {
      return MergeSettings(Settings.Pain002ServiceParams, managerType, Settings.AutoDetectPain002Params);
    }
    else if (this.IsOfDocumentType<camt_053_001Manager>(managerType))
    {
      return MergeSettings(Settings.Camt053ServiceParams, managerType, Settings.AutoDetectCamt053Params);
    }
    else if (this.IsOfDocumentType<camt_054_001Manager>(managerType))
    {
      return MergeSettings(Settings.Camt054ServiceParams, managerType, Settings.AutoDetectCamt054Params);
    }

    throw new ArgumentException("Unsupported file format");
  }

  /// <summary>
  /// When auto-detection is on, every field is copied except the version, which comes from
  /// _publicSettings. Otherwise the configured instance itself is returned, not a copy.
  /// </summary>
  private ServiceParams MergeSettings(ServiceParams sourceParams, Type managerType, bool autodetectParams)
  {
    if (autodetectParams == true)
    {
      // Get Version from Settings
      var version = GetManagerVersion(managerType, _publicSettings);
      return new ServiceParams(sourceParams.ServiceName,
                               sourceParams.Scope,
                               sourceParams.ServiceOption,
                               sourceParams.MsgName,
                               version,
                               sourceParams.Container);
    }
    else
    {
      return sourceParams;
    }
  }

  /// <summary>
  /// Chooses between two version strings using a SpecificationVersion threshold of V03. pain.008
  /// always gets "08", and camt.053 and camt.054 share the CamtSettings check.
  /// </summary>
  private string GetManagerVersion(Type managerType, PublicSettings publicSettings)
  {
    if (this.IsOfDocumentType<pain_001_001Manager>(managerType))
    {
      if (publicSettings.Pain001Settings.SpecificationVersion >= SpecificationVersion.V03)
        return "09";
      else
        return "03";
    }
    else if (this.IsOfDocumentType<pain_008_001Manager>(managerType))
    {
      return "08";
    }
    else if (this.IsOfDocumentType<pain_002_001Manager>(managerType))
    {
      if (publicSettings.Pain001Settings.SpecificationVersion >= SpecificationVersion.V03)
        return "10";
      else
        return "03";
    }
    else if (this.IsOfDocumentType<camt_053_001Manager>(managerType))
    {
      if (publicSettings.CamtSettings.SpecificationVersion >= SpecificationVersion.V03)
        return "08";
      else
        return "04";
    }
    else if (this.IsOfDocumentType<camt_054_001Manager>(managerType))
    {
      if (publicSettings.CamtSettings.SpecificationVersion >= SpecificationVersion.V03)
        return "08";
      else
        return "04";
    }


    throw new ArgumentException("Unsupported file format");
  }

  /// <summary>
  /// Exceptions from sending are not caught here, so they propagate to the caller.
  /// </summary>
  public async Task<IBCResponse> SendFilesRequestAsync(IBCRequest request)
  {
    if (_ebicClient == null)
      throw new Exception("Not connected");

    var response = new BCResponse();
    //Upload Files
    foreach (var file in request.RequestContent)
    {
      // Create Upload Order
      EbicsOrder? order = null;

      // The manager is detected from each file's content, so one request may mix pain.001 and
      // pain.008 files.
      var manager = this.GetManager(file.Content);

      order = GetUploadOrder(GetOrderType(manager), GetFileFormat(manager), GetServiceParams(manager.GetType()), file.Content);

      var ebicsResponse = await _ebicClient.SendOrderAsync(order, true);

      if (ebicsResponse.ReturnCode.OK)
      {
        response.CommandOK = true;
      }
      else
      {
        response.CommandOK = false;
        // Stops at the first rejected file. Files before it were already sent, and files after it
        // are not sent.
        return response;
      }
    }

    return response;
  }

  #region EBICS Methods

  /// <summary>
  /// Queries the bank for the EBICS versions it supports, without using the order helpers.
  /// </summary>
  public Task<ebicsHEVResponse> GetHEVAsync()
  {
    return _ebicClient.SendHEVAsync();
  }

  /// <summary>
  /// HPB fetches the bank's public keys, while HIA and INI submit the subscriber's keys. All three
  /// go through SendOrderAsync, which throws on rejection.
  /// </summary>
  public Task<bool> SendHPBAsync()
  {
    return SendOrderAsync(new EbicsOrderHPB(_ebicClient.ServerSettings));
  }

  public Task<bool> SendHIAAsync()
  {
    return SendOrderAsync(new EbicsOrderHIA(_ebicClient.ServerSettings));
  }

  public Task<bool> SendINIAsync()
  {
    return SendOrderAsync(new EbicsOrderINI(_ebicClient.ServerSettings));
  }

  #endregion



  #region Order Helpers

  /// <summary>
  /// "FDL" is matched case-insensitively and requires both dates. Before H005, an order may have
  /// both dates or neither. From H005, dates are added only when both are present; otherwise they
  /// are silently dropped.
  /// </summary>
  public EbicsOrder GetDownloadOrder(string orderType, DateTime? dateFrom, DateTime? dateUntil, string fileFormat, ServiceParams serviceParams)
  {
    EbicsOrder order;
    if (orderType.ToUpper() == "FDL")
    {
      if (dateFrom == null)
        throw new ArgumentNullException(nameof(dateFrom));

      if (dateUntil == null)
        throw new ArgumentNullException(nameof(dateUntil));

      // FDL orders are built from the file format rather than from the order type or
      // serviceParams.
      order = new EbicsOrderFDL(Settings, dateFrom.Value, dateUntil.Value, fileFormat);
    }
    else if (Settings.Version < EBICSVersion.H005)
    {
      if ((dateFrom == null) && (dateUntil != null))
        throw new ArgumentNullException(nameof(dateFrom));
      if ((dateUntil == null) && (dateFrom != null))
        throw new ArgumentNullException(nameof(dateUntil));

      if ((dateUntil != null) && (dateFrom != null))
        order = new EbicsDownloadOrder(orderType, Settings, new EbicsStandartParameters(dateFrom.Value, dateUntil.Value));
      else
        order = new EbicsDownloadOrder(orderType, Settings, new EbicsStandartParameters());
    }
    else
    {
      if ((dateUntil != null) && (dateFrom != null))
        order = new EbicsOrderBTD(Settings, new BTDOrderParameters(serviceParams, dateFrom.Value, dateUntil.Value));
      else
        order = new EbicsOrderBTD(Settings, new BTDOrderParameters(serviceParams));
    }

    return order;
  }

  /// <summary>
  /// Uses the same three-way choice as GetDownloadOrder: "FUL" by file format, before H005 by the
  /// order type, and otherwise BTU by service parameters.
  /// </summary>
  public EbicsOrder GetUploadOrder(string orderType, string fileFormat, ServiceParams serviceParams, string data)
  {
    EbicsOrder order;
    if (orderType.ToUpper() == "FUL")
    {
      order = new EbicsOrderFUL(Settings, fileFormat);
    }
    else if (Settings.Version < EBICSVersion.H005)
    {
      order = new EbicsUploadOrder(orderType, Settings, new EbicsGenericParameters());
    }
    else
    {
      order = new EbicsOrderBTU(Settings, new BTUOrderParameters(serviceParams));
    }

    // The data is attached as UTF-8 after the order is built, so all three order kinds carry the
    // same payload.
    order.OrderData = new EbicsData(data, Encoding.UTF8, true);
    return order;
  }


  #endregion



  #region Helper Methods


  /// <summary>
  /// Returns true or faults, because CheckResult throws instead of returning false.
  /// </summary>
  public async Task<bool> SendOrderAsync(EbicsOrder order)
  {
    var response = await _ebicClient.SendOrderAsync(order, true);
    return CheckResult(response.ReturnCode);
  }


  /// <summary>
  /// Includes the EBICS return code and text in the exception message.
  /// </summary>
  public bool CheckResult(EbicsReturnCode returnCode)
  {
    if (!returnCode.OK)
    {
      throw new Exception(string.Format("EBICS Error\n{0}\n{1}", returnCode.Code, returnCode.Text));
    }
    return true;
  }

  #endregion

  /// <summary>
  /// Forwards to the shared logger with composite-format arguments.
  /// </summary>
  private void LogInfo(string message, params object[] args)
  {
    Logger.LogInfo(message, args);
  }

  private void LogError(string message, params object[] args)
  {
    Logger.LogInfo(message, args);
  }
}
