/*
 * Serves budgets over HTTP as read-only data. The list route returns whatever the session manager
 * reports, and the by-id route turns a null lookup into a 404 instead of an empty 200.
 */
using System.Collections.Generic;
using System.Web.Http;
using System.Web.Http.Description;
using NorteNix.Models;

namespace IxvaLia.Controllers
{
    public class BudgetController: FiscalYearDependentController
    {
		[Route("budgets")]
		[ResponseType(typeof(IList<Budget>))]
		[HttpGet]
		public IHttpActionResult Get()
		{
			var budgets = GetFenvaVikManager().GetBudgets();
			return Ok(budgets);
        }

        [Route("budgets/{id}")]
        [ResponseType(typeof(Budget))]
        [HttpGet]
        public IHttpActionResult Get(int id)
        {
            var budget = GetFenvaVikManager().GetBudget(id);
            if (budget == null)
            {
                return NotFound();
            }

            return Ok(budget);
        }
    }
}
