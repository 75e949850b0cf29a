/*
 * Serves chart data: account and cost-center statements, formula statements, formula validation
 * and formula templates. Each action forwards its query parameters to the manager. The statement,
 * formula and validation calls report problems through an out message string, which the controller
 * turns into a 400 response carrying that message. The other calls return the manager's result as
 * 200.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Description;
using NorteNix.Models;
using IxvaLia.TelneZa;

namespace IxvaLia.Controllers {

	public class ChartsController : ClientDependentController {
		[Route ("charts/statement")]
		[HttpGet]
		[ResponseType (typeof(Statement))]
		public IHttpActionResult GetStatement (string code, DateTime date, string periodName, int periodsCount) {
			string errorMessage;
			var result = GetFenvaVikManager ().GetStatement (code, date, periodName, periodsCount, out errorMessage);
			// Any non-blank message counts as failure, even if a result was also produced, and
			// that result is then dropped.
			if (!String.IsNullOrWhiteSpace (errorMessage)) {
				return BadRequest(errorMessage);
			}
			return Ok (result);
		}

		[Route ("charts/statement/costcenters")]
		[HttpGet]
		[ResponseType (typeof(Statement))]
		public IHttpActionResult GetCCStatement (string accountCode, string costCenterCode, DateTime date, string periodName, int periodsCount) {
			var result = GetFenvaVikManager ().GetCCStatement (accountCode, costCenterCode, date, periodName, periodsCount);
			return Ok (result);
		}

		[Route ("charts/formula")]
		[HttpGet]
		[ResponseType (typeof(FormulaStatement))]
		public IHttpActionResult GetFormulaStatement (string formula, DateTime date, string periodName, int periodsCount) {
			string errorMessage;
			var result = GetFenvaVikManager ().GetFormula (formula, date, periodName, periodsCount, out errorMessage);
			if (!String.IsNullOrWhiteSpace (errorMessage)) {
				return BadRequest(errorMessage);
			}
			return Ok (result);
		}

		[Route ("charts/formula/validate")]
		[HttpGet]
		[ResponseType (typeof(string))]
		public IHttpActionResult ValidateFormula (string formula) {
			string validationError;
			GetFenvaVikManager ().ValidateFormula (formula, out validationError);
			// This tests for empty rather than blank, unlike the statement actions, so a
			// whitespace-only message still gives 400. Success returns 200 with no body.
			if (String.IsNullOrEmpty (validationError)) {
				return Ok ();
			} else {
				return BadRequest (validationError);
			}
		}

		[Route ("charts/formula/templates")]
		[HttpGet]
		[ResponseType (typeof(IList<MisFormulaTree>))]
		public IHttpActionResult GetFormulaList () {
			return Ok (GetFenvaVikManager ().GetFormulasTrees ());
		}
	}
}
