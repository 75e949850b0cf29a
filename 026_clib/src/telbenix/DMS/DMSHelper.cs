/*
 * Works out which DMS storage category a file settings object belongs to, from the interfaces it
 * implements.
 */
using System.CodeDom;
using System.ServiceModel;
using System.Windows.Threading;

using TelneZa;
using IxtaVik;
using PelvaTor;
using TelbeNix;

using combit.ListLabel24;
using Obbenix.Core.MediatR.Requests;
using Obbenix.Core.Messaging;
using MelroVik.Client.Services.DMSStorages.Entities;
using MelroVik.Client.Services.DMSStorages.Entities.Types;
using MelroVik.Client.Services.DMSStorages.Entities.Configurations;

namespace TelbeNix.DMS
{
  public static class DMSHelper
  {
    public static DMSStorageType GetDMSType(this IDMSFileSettings storage)
    {
      // The tests run in a fixed order, and the first one that matches wins, so an object that
      // implements several of these interfaces gets the earliest category. A null argument matches
      // none of them and gives None.
      if (storage is IDMSTransactionFileSettings)
        return DMSStorageType.Transaction;
      else if (storage is IDMSInvoiceFileSettings)
      {
        // Every role other than Debitors, None included, maps to Payables.
        if ((storage as IDMSInvoiceFileSettings).PersonRole != TzPersonRole.Debitors)
          return DMSStorageType.Payables;
        else
          return DMSStorageType.Receivables;
      }
      else if (storage is IDMSReportFileSettings)
        return DMSStorageType.Report;
      else if (storage is IDMSClientFileSettings)
        return DMSStorageType.Client;
      else
        return DMSStorageType.None;
    }

  }

}
