/*
 * Exposes the accounts of one fiscal year over HTTP: listing, lookup by id or code, statements, a
 * filtered and sorted statement view, and a summary. Every action first asks GetFenvaVikManager
 * for a manager and then makes one call on it. A null result from the manager becomes 404; any
 * other result, including an empty list, is returned with 200. The statement view action
 * additionally mutates the posted view definition before handing it to FilterService.
 */
namespace IxvaLia.Controllers
{
  using NorteNix.Models;
  using IxvaLia.TelneZa;
  using System.Collections.Generic;
  using IxvaLia.Services;
  using System.Linq;
  using System.Web.Http;
  using System.Web.Http.Description;
  using System;

  /// <summary>
  /// Derives from FiscalYearDependentController, so through its base constructor both a client and
  /// a fiscal year are flagged as required for these actions.
  /// </summary>
  public class AccountsController : FiscalYearDependentController
  {
    [Route("accounts")]
    [ResponseType(typeof(IList<Account>))]
    [HttpGet]
    public IHttpActionResult Get()
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      return Ok(fenvaVikManager.GetAccounts());
    }

    [Route("accounts/bycode/{code}")]
    [ResponseType(typeof(Account))]
    [HttpGet]
    public IHttpActionResult GetByCode(string code)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      Account account = fenvaVikManager.GetAccount(code);
      if (account == null)
      {
        return NotFound();
      }

      return Ok(account);
    }

    [Route("accounts/{id}")]
    [ResponseType(typeof(Account))]
    [HttpGet]
    public IHttpActionResult Get(int id)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      Account account = fenvaVikManager.GetAccount(id);
      if (account == null)
      {
        return NotFound();
      }

      return Ok(account);
    }

    [Route("accounts/{id}/statement")]
    [ResponseType(typeof(IList<BalancePosting>))]
    [HttpGet]
    public IHttpActionResult GetStatement(int id, [FromUri] DateTime dateFrom, [FromUri] DateTime dateUntil, [FromUri] bool selectContraPostings = false)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      IList<BalancePosting> balancePostings = fenvaVikManager.GetAccountStatement(id, dateFrom, dateUntil, selectContraPostings);
      // Only a null list maps to 404; an account with no postings in the range still returns 200
      // with an empty list.
      if (balancePostings == null)
      {
        return NotFound();
      }

      return Ok(balancePostings);
    }

    /// <summary>
    /// POST is used because the view definition (order fields and whatever else DataView carries)
    /// arrives in the request body alongside the query-string date range.
    /// </summary>
    [Route("accounts/{id}/statement/dataview")]
    [ResponseType(typeof(DataView<BalancePosting>))]
    [HttpPost]
    public IHttpActionResult GetStatementDataView([FromBody] DataView<BalancePosting> dataView, int id, [FromUri] DateTime dateFrom, [FromUri] DateTime dateUntil, [FromUri] bool selectContraPostings = false)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      // Loads the same statement as GetStatement, so filtering and sorting work on the full date
      // range the manager returns.
      IList<BalancePosting> balancePostings = fenvaVikManager.GetAccountStatement(id, dateFrom, dateUntil, selectContraPostings);
      if (balancePostings == null)
      {
        return NotFound();
      }

      FilterService filterService = new FilterService();

      // if user wants sorting by balancePosting.docDate then add sorting by ".." docNum and postingIndex
      if (dataView.OrderFields.Count == 1 && dataView.OrderFields.All((OrderField x) => x.name == "docDate"))
      {
        OrderField firstOrderField = dataView.OrderFields.First();
        dataView.OrderFields.Add(new OrderField { name = "docNum", isAsc = firstOrderField.isAsc });
        dataView.OrderFields.Add(new OrderField { name = "postingIndex", isAsc = firstOrderField.isAsc });
      }

      // The posted dataView object itself is the response; ApplyDataView receives it together with
      // the postings, and no separate result is read from it.
      filterService.ApplyDataView(dataView, balancePostings);
      return Ok(dataView);
    }

    [Route("accounts/{id}/summary")]
    [ResponseType(typeof(AccountSummary))]
    [HttpGet]
    public IHttpActionResult GetSummary(int id, [FromUri] DateTime dateFrom, [FromUri] DateTime dateUntil)
    {
      FenvaVikManager fenvaVikManager = GetFenvaVikManager();
      AccountSummary accountSummary = fenvaVikManager.GetAccountSummary(id, dateFrom, dateUntil);
      if (accountSummary == null)
      {
        return NotFound();
      }

      return Ok(accountSummary);
    }
  }
}
