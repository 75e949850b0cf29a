/*
 * Holds the array of compensation-export verification entries for one compilation.
 */
namespace IxtaVik.E_VAT.Classes
{
    public class CompilationCompensationExport
    {
        public VerificationCompensationExport[] VerificationCompensationExport { get; set; }
    }
}
