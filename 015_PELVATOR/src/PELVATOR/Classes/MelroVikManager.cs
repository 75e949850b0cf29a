/*
 * Static gateway through which the application reaches remote company, bank and health-check
 * services exposed by ServiceLocator. InitializeMelroVik with URLs must run first: it stores the
 * gateway and identity URLs that CheckIsAvailable reuses to re-initialize lazily. Every lookup
 * links one shared manager-wide cancellation token with the caller's token and a fixed timeout. On
 * failure a lookup returns null, and may show a message box. Cancel aborts everything linked to
 * the current token and installs a fresh one for later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TelbeNix.Core.Online;
using PelvaTor.Classes;
using MelroVik.Client.Services.HealthCheck;
using MelroVik.Client.Services.Masterdata.DTO;
using MelroVik.Client.Services.CompanyAddress.DTO;
using PelvaTor.Forms;
using IxtaVik;

namespace PelvaTor.Classes {
  public static class MelroVikManager {
    public const Int32 MinSymbols = 5;

    /// <summary>
    /// Shared source for all lookups; its token is cached in the next field and linked into each
    /// request, and Cancel replaces both together.
    /// </summary>
    private static CancellationTokenSource _cts;
    private static CancellationToken _cancellationToken;
    /// <summary>
    /// Milliseconds passed to CancelAfter, so each company or bank lookup gives up after 5 seconds.
    /// </summary>
    private static Int32 _cancelTimeout = 5000;
    private static String ApiGateWayUrl;
    private static String IdentityUrl;

    /// <summary>
    /// Gets the MelroVik is available.
    /// </summary>
    /// <value>
    ///   <c>MelroVik</c> if is available;
    /// </value>
    public static Boolean IsAvailable { get; private set; } = false;


    /// <summary>
    /// Gets or sets the value allow obbenix online services.
    /// </summary>
    public static Boolean AllowMelroVikServices {
      get; set;
    } = true;

    /// <summary>
    /// Runs before first use so a live, uncancelled token exists even if Cancel is never called.
    /// </summary>
    static MelroVikManager() {
      _cts = new CancellationTokenSource();
      _cancellationToken = _cts.Token;
    }
    /// <summary>
    /// The URLs are kept in static fields because CheckIsAvailable may re-run the private overload
    /// later when ServiceLocator is not yet initialized.
    /// </summary>
    public static void InitializeMelroVik(String apiGateWayUrl, String identityUrl, Boolean allowMelroVikServices) {
      ApiGateWayUrl = apiGateWayUrl;
      IdentityUrl = identityUrl;

      AllowMelroVikServices = allowMelroVikServices;
      InitializeMelroVik();
    }
    /// <summary>
    /// Initializes the obbenix online.
    /// </summary>
    private static void InitializeMelroVik() {
      ServiceLocator.InitializeMelroVik(TzClient.Instance.UserAccount.Name, new Uri(ApiGateWayUrl), new Uri(IdentityUrl), IxtaVik.TzLicenseManager.LicenseInstance);
    }

    /// <summary>
    /// Checks the MelroVik is available.
    /// </summary>
    /// <returns></returns>
    public static async Task<Boolean> CheckIsAvailable() {
      // Reset first so a disabled service, a missing health service or any exception all leave
      // IsAvailable false.
      IsAvailable = false;

      try {
        if (!AllowMelroVikServices) {
          return false;
        }
        // Lazy initialization from the stored URLs; if the public overload never ran, new
        // Uri(null) throws, and the catch below logs it.
        if (!ServiceLocator.Initialized) {
          InitializeMelroVik();
        }

        IHealthCheckService s = ServiceLocator.HealthCheckService;
        if (s == null) {
          throw new ArgumentNullException(nameof(ServiceLocator.HealthCheckService));
        }

        // Only the manager token applies here, with no timeout, so only Cancel can abort this
        // check.
        IsAvailable = await s.IsAvailable(_cancellationToken);
      }
      catch (Exception ex) {
        // Errors are logged rather than rethrown, so the caller just sees false.
        TzClient.LogException("MelroVikManager.CheckIsAvailable", ex);
      }
      return IsAvailable;
    }

    /// <summary>
    /// Gets the company by name or UID.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="showMessage">The show message.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <param name="owner">Owner window.</param>
    /// <returns>List of CompanyDescription</returns>
    public static async Task<IEnumerable<CompanyDescription>> GetCompanyByNameOrUID(String value, Boolean showMessage = true, CancellationToken cancellationToken = default, IWin32Window owner = default) {
      // For a valid UID the name is first resolved by UID, then searched by name and filtered back
      // to that UID; e.g. the UID resolves to one name, the name search returns three companies,
      // and the filter keeps the one whose Uid matches.
      String uid = PartyHelper.IsValidUID(value) ? value : null;
      if (uid != null) {
        // Passes true here, so a failed UID lookup shows its dialog whatever showMessage says, and
        // the name search then runs with the UID string itself.
        CompanySettings res = await GetCompanyByUid(value, true, cancellationToken, owner);
        if (res != null) {
          value = res.Name;
        }
      }

      IEnumerable<CompanyDescription> list = await GetCompanyByName(value, showMessage, cancellationToken, owner);
      // A null list means the name search failed and is passed through unchanged.
      if (list != null && uid != null) {
        list = list.Where(i => i.Uid == uid);
      }
      return list;
    }

    /// <summary>
    /// Gets the company by name.
    /// </summary>
    /// <param name="companyName">Name of the company.</param>
    /// <returns></returns>
    public static async Task<IEnumerable<CompanyDescription>> GetCompanyByName(String companyName, Boolean showMessage = true, CancellationToken cancellationToken = default, IWin32Window owner = default) {
      // Captured before the await because Cancel replaces the field; the catch must test the token
      // this request was actually linked to.
      CancellationToken managerToken = _cancellationToken;
      try {
        // The linked source trips on manager Cancel, on the caller's token, or on the timeout set
        // next.
        using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(managerToken, cancellationToken)) {
          cts.CancelAfter(_cancelTimeout);
          return (await ServiceLocator.CompanyInformationService.GetByName(companyName, cts.Token))
            .Select(i => new CompanyDescription(i)).OrderBy(i => i.CompanyName);
        }
      }
      catch (Exception exception) {
        // Cancellation requested by the caller or the manager is silent; only timeouts and service
        // errors reach the user, and a timeout surfaces as OperationCanceledException and gets the
        // localized timeout text.
        if (showMessage && !cancellationToken.IsCancellationRequested && !managerToken.IsCancellationRequested) {
          String exceptionMessage = exception.Message;

          if (exception is OperationCanceledException) {
            exceptionMessage = TzLocalization.Localize("ID_OPERATION_TIMEOUT");
          }

          MessageBox.Show(owner, exceptionMessage, TzLocalization.Localize("ID_SEARCH_COMPANY"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        // Null tells callers the search failed, as distinct from an empty result.
        return null;
      }
    }

    /// <summary>
    /// Gets the company by UID.
    /// </summary>
    /// <param name="uid">The UID.</param>
    /// <param name="showMessage">Show the exception message.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <param name="owner">Owner window.</param>
    /// <returns></returns>
    public static async Task<CompanySettings> GetCompanyByUid(String uid, Boolean showMessage = true, CancellationToken cancellationToken = default, IWin32Window owner = default) {
      // Same token capture as in GetCompanyByName, for the same reason.
      CancellationToken managerToken = _cancellationToken;
      try {
        using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(managerToken, cancellationToken)) {
          cts.CancelAfter(_cancelTimeout);
          // The service result is wrapped in CompanySettings before the linked source is disposed.
          return new CompanySettings(await ServiceLocator.CompanyInformationService.GetByUid(uid, cts.Token));
        }
      }
      catch (Exception exception) {
        if (showMessage && !cancellationToken.IsCancellationRequested && !managerToken.IsCancellationRequested) {
          String exceptionMessage = exception.Message;

          if (exception is OperationCanceledException) {
            exceptionMessage = TzLocalization.Localize("ID_OPERATION_TIMEOUT");
          }

          MessageBox.Show(owner, exceptionMessage, TzLocalization.Localize("ID_SEARCH_COMPANY"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        return null;
      }
    }

    /// <summary>
    /// Gets the bank public settings.
    /// </summary>
    /// <param name="bankName">Name of the bank.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>Task that can return null if exception was thrown</returns>
    public static async Task<BankPublicSettings> GetBankPublicSettings(String bankName, CancellationToken cancellationToken = default) {
      // Unlike the company lookups, failures here are only logged, never shown; any exception,
      // including cancellation or timeout, yields null.
      try {
        using (CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(_cancellationToken, cancellationToken)) {
          cts.CancelAfter(_cancelTimeout);
          return await ServiceLocator.BankSettingsService.GetBankPublicSettings(bankName, cts.Token);
        }
      }
      catch (Exception ex) {
        TzTypesSettings.LogException("GetBankSpecifications", ex);
        return null;
      }
    }

    /// <summary>
    /// Searches the company.
    /// </summary>
    /// <param name="companyDescription">The CompanyDescription.</param>
    /// <returns></returns>
    public static Boolean SearchCompany(IWin32Window owner, ref CompanyDescription companyDescription, String name = null, CancellationToken cancellationToken = default) {
      // The using disposes the modal form after it closes.
      using (FormSearchCompany form = new FormSearchCompany()) {
        form.InitSearch(companyDescription, name, cancellationToken);
        Boolean res = form.ShowDialog(owner) == DialogResult.OK;
        // The ref argument changes only on OK, so a cancelled dialog leaves the caller's value
        // intact.
        if (res) {
          companyDescription = form.SelectedCompany;
        }

        return res;
      }
    }

    /// <summary>
    /// Cancels this instance.
    /// </summary>
    public static void Cancel() {
      // Cancelling trips every in-flight lookup linked to the old token before that source is
      // disposed.
      if (_cts != null) {
        _cts.Cancel();
        _cts.Dispose();
      }

      // A fresh source is needed because a cancelled token stays cancelled; without it every later
      // lookup would fail at once.
      _cts = new CancellationTokenSource();
      _cancellationToken = _cts.Token;
    }
  }
}
