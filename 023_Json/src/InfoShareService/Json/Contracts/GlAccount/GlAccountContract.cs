/*
 * Describes one GL account record. Apart from SequentialId and IsEdited, every field is a string,
 * so values such as Blocked and FiscalYear stay as text and are not parsed here.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GlAccountContract
    {
         /// <summary>
         /// It starts at 0, so an unset id looks like 0 to any reader.
         /// </summary>
         public  int SequentialId = default(int);
         /// <summary>
         /// This is a per-entry flag; GlAccountsResultContract.HasEditedEntries is a separate field
         /// and is not derived from these.
         /// </summary>
         public  bool IsEdited = default(bool);
         public  string Blocked = default(string);
         public  string BlockedFrom = default(string);
         /// <summary>
         /// Each *Input string pairs with a Default*Number string for the same dimension: cost
         /// center, cost unit, invest, project, service type and vehicle.
         /// </summary>
         public  string CostCenterInput = default(string);
         public  string DefaultCostCenterNumber = default(string);
         public  string CompanyNumber = default(string);
         public  string CreationPoint = default(string);
         public  string CostUnitInput = default(string);
         public  string DefaultCostUnitNumber = default(string);
         public  string InvestInput = default(string);
         public  string DefaultInvestNumber = default(string);
         public  string ProjectInput = default(string);
         public  string DefaultProjectNumber = default(string);
         public  string ServiceTypeInput = default(string);
         public  string DefaultServiceTypeNumber = default(string);
         public  string DefaultTaxCode = default(string);
         public  string VehicleInput = default(string);
         public  string DefaultVehicleNumber = default(string);
         public  string PostTextInput = default(string);
         public  string FiscalYear = default(string);
         public  string GLAccountNumber = default(string);
         public  string GLAccountType = default(string);
         public  string ObligatoryDebitCredit = default(string);
         public  string PersonInCharge = default(string);
         public  string QuantitiesInput = default(string);
         public  string Description = default(string);
         public  string ShortDescription = default(string);
         public  string DescriptionId = default(string);
         public  string ShortDescriptionId = default(string);
         public  string ExternalSystemId = default(string);
    }
}
