/*
 * Carries a partial GL account update. The value strings mirror GlAccountContract's string fields
 * by name and order. After them come bool *Specified flags, each false by default, so whoever
 * reads the flags can tell null apart from not sent.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GlAccountUpdateContract
    {
         /// <summary>
         /// Update has no Specified flag, and the values it accepts are not fixed by this type.
         /// </summary>
         public  string Update = default(string);
         /// <summary>
         /// Adding a field to GlAccountContract does not add it here. Keep both lists in line by
         /// hand, and give each new value field a matching flag.
         /// </summary>
         public  string Blocked = default(string);
         public  string BlockedFrom = default(string);
         public  string CostCenterInput = default(string);
         public  string DefaultCostCenterNumber = default(string);
         public  string CompanyNumber = default(string);
         /// <summary>
         /// CreationPoint is the only value field besides Update with no matching flag, so nothing
         /// marks whether it was sent.
         /// </summary>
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
         /// <summary>
         /// The flags follow the same order as the values, minus CreationPoint, which gives 28
         /// flags for 29 value fields. Setting a value leaves its flag false, so callers must set
         /// both.
         /// </summary>
         public  bool BlockedSpecified = default(bool);
         public  bool BlockedFromSpecified = default(bool);
         public  bool CostCenterInputSpecified = default(bool);
         public  bool DefaultCostCenterNumberSpecified = default(bool);
         public  bool CompanyNumberSpecified = default(bool);
         public  bool CostUnitInputSpecified = default(bool);
         public  bool DefaultCostUnitNumberSpecified = default(bool);
         public  bool InvestInputSpecified = default(bool);
         public  bool DefaultInvestNumberSpecified = default(bool);
         public  bool ProjectInputSpecified = default(bool);
         public  bool DefaultProjectNumberSpecified = default(bool);
         public  bool ServiceTypeInputSpecified = default(bool);
         public  bool DefaultServiceTypeNumberSpecified = default(bool);
         public  bool DefaultTaxCodeSpecified = default(bool);
         public  bool VehicleInputSpecified = default(bool);
         public  bool DefaultVehicleNumberSpecified = default(bool);
         public  bool PostTextInputSpecified = default(bool);
         public  bool FiscalYearSpecified = default(bool);
         public  bool GLAccountNumberSpecified = default(bool);
         public  bool GLAccountTypeSpecified = default(bool);
         public  bool ObligatoryDebitCreditSpecified = default(bool);
         public  bool PersonInChargeSpecified = default(bool);
         public  bool QuantitiesInputSpecified = default(bool);
         public  bool DescriptionSpecified = default(bool);
         public  bool ShortDescriptionSpecified = default(bool);
         public  bool DescriptionIdSpecified = default(bool);
         public  bool ShortDescriptionIdSpecified = default(bool);
         /// <summary>
         /// ExternalSystemIdSpecified closes the flag list; a value field added after
         /// ExternalSystemId needs its flag appended here too.
         /// </summary>
         public  bool ExternalSystemIdSpecified = default(bool);
    }
}
