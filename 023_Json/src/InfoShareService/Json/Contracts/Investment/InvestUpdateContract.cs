/*
 * Carries a partial investment update: string values followed by bool *Specified flags, all false
 * by default, one per value field except Update. Compared with InvestContract, it drops
 * SequentialId, IsEdited and CreationPoint.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class InvestUpdateContract
    {
         /// <summary>
         /// Update is the only field without a matching flag.
         /// </summary>
         public  string Update = default(string);
         public  string CompanyNumber = default(string);
         public  string InvestNumber = default(string);
         public  string Description = default(string);
         public  string ShortDescription = default(string);
         public  string PersonInCharge = default(string);
         public  string IsActive = default(string);
         public  string ExternalSystemId = default(string);
         public  string Field1 = default(string);
         public  string Field2 = default(string);
         public  string Field3 = default(string);
         public  string Field4 = default(string);
         public  string Field5 = default(string);
         public  string Field6 = default(string);
         public  string Field7 = default(string);
         public  string Field8 = default(string);
         public  string Field9 = default(string);
         /// <summary>
         /// The flags follow the value order one to one, 16 in all. Setting a value does not set
         /// its flag, so both must be set together.
         /// </summary>
         public  bool CompanyNumberSpecified = default(bool);
         public  bool InvestNumberSpecified = default(bool);
         public  bool DescriptionSpecified = default(bool);
         public  bool ShortDescriptionSpecified = default(bool);
         public  bool PersonInChargeSpecified = default(bool);
         public  bool IsActiveSpecified = default(bool);
         public  bool ExternalSystemIdSpecified = default(bool);
         /// <summary>
         /// Field1Specified through Field9Specified map by number to the Field1 to Field9 slots.
         /// </summary>
         public  bool Field1Specified = default(bool);
         public  bool Field2Specified = default(bool);
         public  bool Field3Specified = default(bool);
         public  bool Field4Specified = default(bool);
         public  bool Field5Specified = default(bool);
         public  bool Field6Specified = default(bool);
         public  bool Field7Specified = default(bool);
         public  bool Field8Specified = default(bool);
         public  bool Field9Specified = default(bool);
    }
}
