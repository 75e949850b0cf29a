/*
 * Real is an alias for decimal, so Rate is decimal.
 */
using System;
using Real = System.Decimal;

namespace IxtaVik {
	public class CostCenterRate {
		public int CostCenterFID { get; set; }
		public Real Rate { get; set; }
		public string Code { get; set; }
	}
}
