/*
 * Describes one investment record. SequentialId and IsEdited are its only non-string fields, and
 * the rest, including IsActive, stay as text.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class InvestContract
    {
         public  int SequentialId = default(int);
         public  bool IsEdited = default(bool);
         public  string CompanyNumber = default(string);
         public  string InvestNumber = default(string);
         public  string Description = default(string);
         public  string ShortDescription = default(string);
         public  string PersonInCharge = default(string);
         /// <summary>
         /// IsActive is a string, not a bool, so its values are not limited to two here.
         /// </summary>
         public  string IsActive = default(string);
         public  string ExternalSystemId = default(string);
         public  string CreationPoint = default(string);
         /// <summary>
         /// Field1 to Field9 are untyped string slots whose meaning this type does not fix.
         /// </summary>
         public  string Field1 = default(string);
         public  string Field2 = default(string);
         public  string Field3 = default(string);
         public  string Field4 = default(string);
         public  string Field5 = default(string);
         public  string Field6 = default(string);
         public  string Field7 = default(string);
         public  string Field8 = default(string);
         public  string Field9 = default(string);
    }
}
