/*
 * Adds a FluentValidation shortcut for token strings: non-empty, at least one character and at
 * most maxLength characters, 255 by default.
 */
using FluentValidation;

namespace IxtaVik.E_VAT.Validator
{
    public static class RuleBuilderExtensions
    {
        public static IRuleBuilder<T, string> Token<T>(this IRuleBuilder<T, string> ruleBuilder, int maxLength = 255)
        {
            return ruleBuilder.NotEmpty().MinimumLength(1).MaximumLength(maxLength);
        }


    }
}
