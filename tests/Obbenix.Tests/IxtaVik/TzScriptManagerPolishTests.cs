using System;
using System.Collections.Generic;
using IxtaVik;
using Xunit;

namespace Obbenix.Tests.IxtaVik
{
    public class TzScriptManagerPolishTests
    {
        // Eine Methode des Formel-Providers: liefert den Saldo eines Kontos aus einer Tabelle
        class SaldoMethod : IMethod
        {
            public List<object> Variables { get { return new List<object>(); } }
            public string Name { get { return "SA"; } }
            public object Execute(params object[] parameters)
            {
                return parameters.Length == 0 ? 0M : (object)(parameters[0].ToString() == "1000" ? 250.5M : 100M);
            }
        }

        class Provider : IMethodsProvider
        {
            public IMethod[] GetMethods() { return new IMethod[] { new SaldoMethod() }; }
            public List<object> Variables { get { return new List<object>(); } }
            public void Dispose() { }
        }

        [Theory]
        [InlineData("2+3*(4-1)", 11)]
        [InlineData("10-4-3", 3)]
        [InlineData("-5-3", -8)]
        [InlineData("2*-3", -6)]
        [InlineData("17 % 5 + 1.5", 3.5)]
        [InlineData("SA[1000]*2 - SA[2000]", 401)]
        [InlineData("-SA[1000]", -250.5)]
        public void Execute_EvaluatesFormula(string formula, double expected)
        {
            IScriptManager manager = new TzScriptManagerPolish();
            manager.MethodsProvider = new Provider();
            string error;
            decimal result = manager.Execute(formula, out error);
            Assert.Equal(string.Empty, error);
            Assert.Equal((decimal)expected, result);
        }

        [Theory]
        [InlineData("(2+3")]
        [InlineData("2+3)")]
        [InlineData("1/0")]
        [InlineData("2+abc")]
        public void Execute_BadFormula_ReportsError(string formula)
        {
            string error;
            new TzScriptManagerPolish().Execute(formula, out error);
            Assert.NotEqual(string.Empty, error);
        }

        [Fact]
        public void Convert_GivesPostfix()
        {
            string error;
            Assert.Equal("234-*", new TzScriptManagerPolish().Convert("2*(3-4)", out error));
        }
    }
}
