using IxtaVik.E_VAT.Transformation;

namespace IxtaVik.E_VAT.Classes
{
    /// <summary>
    /// Gemeinsame Basis der Abrechnungen nach Saldo- und Pauschalsteuersatz (TaxRateVATDeclarationBuilder)
    /// </summary>
    public abstract class TaxRateVATDeclaration<TMethod, TValidator, TTurnover> : VATDeclaration
        where TMethod : TaxRateMethod<TTurnover>, new()
        where TValidator : FluentValidation.IValidator, new()
    {
        public TaxRateVATDeclaration()
        {
            SetMethod(new TMethod());
        }

        public abstract TMethod GetMethod();

        protected abstract void SetMethod(TMethod method);

        public abstract TTurnover CreateTurnover(VatGroup group, decimal amount);

        protected override FluentValidation.IValidator GetValidator()
        {
            return new TValidator();
        }
    }
}
