using System;
using System.Collections.Generic;
using System.Globalization;

namespace IxtaVik
{
    /// <summary>
    /// Operand eines Ausdrucks in umgekehrter polnischer Notation
    /// </summary>
    public class Operand : IOperand, IArithmeticOperations
    {
        protected Type m_varType;

        public Operand(string szName, Type varType)
        {
            Name = szName;
            m_varType = varType;
        }

        public string Name { get; private set; }

        public virtual object Value { get; set; }

        /// <summary>
        /// Liest den Wert aus dem Token; in einer Formel ist ein Name ohne Zahl eine Variable (Wert kommt später)
        /// </summary>
        public void ExtractAndSetValue(string szValue, bool bFormula)
        {
            decimal dValue;
            if (decimal.TryParse(szValue, NumberStyles.Number, CultureInfo.InvariantCulture, out dValue))
                Value = System.Convert.ChangeType(dValue, m_varType, CultureInfo.InvariantCulture);
            else if (!bFormula)
                throw new RPN_Exception("Ungültiger Operand: " + szValue);
        }

        public override string ToString()
        {
            return Name;
        }

        #region IArithmeticOperations
        private decimal Dec(IOperand op)
        {
            return System.Convert.ToDecimal(op.Value, CultureInfo.InvariantCulture);
        }

        private IOperand Result(decimal dValue)
        {
            Operand result = new Operand(dValue.ToString(CultureInfo.InvariantCulture), m_varType);
            result.Value = System.Convert.ChangeType(dValue, m_varType, CultureInfo.InvariantCulture);
            return result;
        }

        public IOperand Plus(IOperand rhs) { return Result(Dec(this) + Dec(rhs)); }
        public IOperand Minus(IOperand rhs) { return Result(Dec(this) - Dec(rhs)); }
        public IOperand Multiply(IOperand rhs) { return Result(Dec(this) * Dec(rhs)); }
        public IOperand Divide(IOperand rhs) { return Result(Dec(this) / Dec(rhs)); }
        public IOperand Modulo(IOperand rhs) { return Result(Dec(this) % Dec(rhs)); }
        #endregion
    }

    /// <summary>
    /// Operand, dessen Wert eine Methode des MethodsProviders liefert: Name oder Name[Param1,Param2], "-" davor negiert
    /// </summary>
    public class MethodOperand : Operand
    {
        private IMethod m_Method;
        private object[] m_Params;
        private bool m_bNegate;

        public MethodOperand(string szName, Type varType, IMethod method, object[] parameters, bool bNegate) : base(szName, varType)
        {
            m_Method = method;
            m_Params = parameters;
            m_bNegate = bNegate;
        }

        public override object Value
        {
            get
            {
                decimal dValue = System.Convert.ToDecimal(m_Method.Execute(m_Params) ?? 0M, CultureInfo.InvariantCulture);
                return System.Convert.ChangeType(m_bNegate ? -dValue : dValue, m_varType, CultureInfo.InvariantCulture);
            }
            set { }
        }
    }

    public static class OperandHelper
    {
        public static Operand CreateOperand(string szToken, Type varType, Dictionary<string, IMethod> methods)
        {
            bool bNegate = szToken.StartsWith("-");
            string szName = bNegate ? szToken.Substring(1) : szToken;
            object[] parameters = new object[0];
            int nBracket = szName.IndexOf('[');
            if (nBracket > 0 && szName.EndsWith("]"))
            {
                parameters = szName.Substring(nBracket + 1, szName.Length - nBracket - 2).Split(',');
                szName = szName.Substring(0, nBracket);
            }

            IMethod method;
            if (methods != null && methods.TryGetValue(szName.Trim(), out method))
                return new MethodOperand(szToken, varType, method, parameters, bNegate);

            return new Operand(szToken, varType);
        }
    }

    /// <summary>
    /// Binärer Operator: + - * / %
    /// </summary>
    public class Operator : IOperator
    {
        private string m_szOperator;

        public Operator(string szOperator)
        {
            m_szOperator = szOperator;
        }

        public IOperand Eval(IOperand lhs, IOperand rhs)
        {
            IArithmeticOperations arith = lhs as IArithmeticOperations;
            if (arith == null)
                throw new RPN_Exception("Operand ohne Arithmetik: " + lhs.Name);

            switch (m_szOperator)
            {
                case "+": return arith.Plus(rhs);
                case "-": return arith.Minus(rhs);
                case "*": return arith.Multiply(rhs);
                case "/": return arith.Divide(rhs);
                case "%": return arith.Modulo(rhs);
            }
            throw new RPN_Exception("Unbekannter Operator: " + m_szOperator);
        }

        public override string ToString()
        {
            return m_szOperator;
        }
    }

    public static class OperatorHelper
    {
        // "-" ist nur ein Operator, wenn davor etwas steht; sonst gehört es als Vorzeichen zum Operanden
        private const string ArithmeticRegEx = @"(\+|(?<=\S\s*)-|\*|/|%|\(|\))";

        public static string GetOperatorsRegEx(ExpressionTypePolish exType)
        {
            if ((exType & ExpressionTypePolish.ET_ARITHMETIC) == ExpressionTypePolish.ET_ARITHMETIC)
                return ArithmeticRegEx;
            throw new RPN_Exception("Unbekannter Ausdruckstyp: " + exType);
        }

        public static bool IsOperator(string szToken)
        {
            return Precedence(szToken) >= 0;
        }

        public static IOperator CreateOperator(string szOperator)
        {
            if (Precedence(szOperator) <= 0)
                throw new RPN_Exception("Unbekannter Operator: " + szOperator);
            return new Operator(szOperator);
        }

        public static bool IsHigherPrecOperator(string szOper1, string szOper2)
        {
            return Precedence(szOper1) > Precedence(szOper2);
        }

        public static bool IsLowerPrecOperator(string szOper1, string szOper2)
        {
            return Precedence(szOper1) < Precedence(szOper2);
        }

        public static bool IsEqualPrecOperator(string szOper1, string szOper2)
        {
            return Precedence(szOper1) == Precedence(szOper2);
        }

        private static int Precedence(string szOperator)
        {
            switch (szOperator)
            {
                case "(":
                case ")": return 0;
                case "+":
                case "-": return 1;
                case "*":
                case "/":
                case "%": return 2;
            }
            return -1;
        }
    }
}
