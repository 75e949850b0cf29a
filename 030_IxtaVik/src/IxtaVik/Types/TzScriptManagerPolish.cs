using System;
using System.Collections;
using System.Collections.Generic;

namespace IxtaVik
{
    /// <summary>
    /// Converts an infix formula to postfix and evaluates it with decimal operands. Method names
    /// are looked up ignoring case.
    /// </summary>
    public class TzScriptManagerPolish : IDisposable, IScriptManager
    {
        //provider's methods that are allowed to be used for this manager
        private IMethodsProvider methodsProvider = null;

        //methods contained
        private Dictionary<string, IMethod> ht_methodName_Method = new Dictionary<string, IMethod>(StringComparer.OrdinalIgnoreCase);

        public TzScriptManagerPolish()
        {
        }

        #region IScriptManager Members
        /// <summary>
        /// Executes a formula using RPN reverse polish notation
        /// </summary>
        /// <param name="formula">formula to be executed</param>
        /// <returns>result</returns>
        public decimal Execute(string formula, out string error)
        {
            // On any failure Execute returns 0 with error set, so callers must check error,
            // because 0 is also a valid result.
            error = String.Empty;
            decimal result = 0;
            try
            {
                // Convert a standard infix expression to postfix.
                ArrayList arrListPostfix = GetPostFixNotation(formula, System.Type.GetType("System.Decimal"), false);
                Convert2String(arrListPostfix);

                // Evaluate the expression in postfix notaion.
                result = (decimal)EvaluateRPN(arrListPostfix, System.Type.GetType("System.Decimal"), null);
            }
            catch (Exception e)
            {
               // Uses the inner exception's message when there is one, one level deep only.
               HandleExceptionOnExecute(e, out error);
            }
            return result;
        }

        public string Convert(string script, out string error)
        {
            string infix = String.Empty;
            error = String.Empty;
            try
            {
                // Convert a standard infix expression to postfix.
                ArrayList arrListPostfix = GetPostFixNotation(script, System.Type.GetType("System.Decimal"), false);
                // The returned text is the postfix elements joined with no separator.
                infix = Convert2String(arrListPostfix);
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                {
                   error=e.InnerException.Message;
                }
                else
                {
                    error=e.Message;
                }
            }
            return infix;
        }
        #endregion

        protected virtual void HandleExceptionOnExecute(Exception e, out string error)
        {
            if (e.InnerException != null)
            {
                error = e.InnerException.Message;
                return;
            }

            error = e.Message;
        }


        #region IScriptManager override operations
        /// <summary>
        /// initializes the methods provider that are allowed in this script reverse polish manager
        /// </summary>
        public IMethodsProvider MethodsProvider
        {
            get
            {
                return (this.methodsProvider);
            }

            // Clears the current provider and methods before loading the new ones; null leaves the
            // manager with no methods.
            set
            {
                classClear();
                classInit(value);
            }
        }

        private void classClear()
        {
            this.methodsProvider = null;
            this.ht_methodName_Method.Clear();
        }

        private void classInit(IMethodsProvider methodProvider)
        {
            classClear();
            if (methodProvider == null)
                return;

            this.methodsProvider = methodProvider;

            foreach (IMethod method in this.methodsProvider.GetMethods())
            {
                // Dictionary.Add throws ArgumentException on a duplicate name, ignoring case. The
                // provider and any methods added so far stay set.
                this.ht_methodName_Method.Add(method.Name, method);
            }

        }
        #endregion

        /// <summary>
        /// Converts infix to postfix with an operator stack, for example "2*(3+4)" becomes 2 3 4 +
        /// *.
        /// </summary>
        private ArrayList GetPostFixNotation(string szExpr, Type varType, bool bFormula)
        {
            // Stack that holds operators.
            Stack mystkOper = new Stack();
            // ArrayList that holds the operators and operands.
            ArrayList arrExpr = new ArrayList();

            string szExprInPostFix = "";

            // Get all the tokens from the expression and lock them
            // into their respective RPNElement-derived object computeParams
            foreach (Token objToken in new Tokenizer(szExpr))
            {
                // Trimmed tokens that end up empty are skipped.
                string szTokenVal = (objToken.Value).Trim();

                //  make sure the token isn't an empty string (caused by the ",")
                if (szTokenVal.Length == 0)
                    continue;

                if (!OperatorHelper.IsOperator(szTokenVal))
                {
                    // if this isn't an operator add it to the arrExpr
                    // array list and move to the next token.

                    Operand objOperand = OperandHelper.CreateOperand(szTokenVal, varType, ht_methodName_Method);
                    // Method operands get no value from the token text; only plain operands parse
                    // it.
                    if (!(objOperand is MethodOperand))
                        objOperand.ExtractAndSetValue(szTokenVal, bFormula);

                    arrExpr.Add(objOperand);
                    szExprInPostFix += szTokenVal;
                }
                else
                {

                    // The token is an operator, push it onto to operator
                    // stack after carrying out this checks...
                    string szOper = (string)szTokenVal;
                    if (szOper == "(")
                        mystkOper.Push(szOper);

                    else if (szOper == ")")
                    {

                        // check if operator is closing brace, if so
                        // pop operators off the stack until we reach
                        // the matching opening brace.
                        string szTopMost;
                        // Pops into the output until the matching "(", which is discarded. A ")"
                        // arriving with an empty stack makes Pop throw InvalidOperationException
                        // instead of RPN_Exception.
                        while ((szTopMost = (string)mystkOper.Pop()) != "(")
                        {
                            IOperator curOper = OperatorHelper.CreateOperator(szTopMost);
                            arrExpr.Add(curOper);
                            szExprInPostFix += szTopMost;


                            // if the stack becomes empty then the
                            // brace was never opened.
                            if (mystkOper.Count == 0)
                                throw new RPN_Exception("Unmatched braces!");
                        }
                    }
                    else
                    {

                        // if the operator we encountered has precedence
                        // over the operator at the top of the stack then
                        // push it onto the stack.
                        if (mystkOper.Count == 0 || (string)mystkOper.Peek() == "(" || OperatorHelper.IsHigherPrecOperator(szOper, (string)mystkOper.Peek()))
                        {
                            mystkOper.Push(szOper);
                            continue;
                        }

                        // if the operator has lower or equal precedence and 
                        // the stack isn't empty pop the operators off the
                        // stack and append to the output.
                        while (mystkOper.Count != 0 && (OperatorHelper.IsLowerPrecOperator(szOper, (string)mystkOper.Peek()) || OperatorHelper.IsEqualPrecOperator(szOper, (string)mystkOper.Peek())))
                        {
                            string szTopMost = (string)mystkOper.Peek();
                            if (szTopMost == "(")	// opening brace found is operator stack!
                                break;
                            // else pop and append to arrExpr ArrayList
                            szTopMost = (string)mystkOper.Pop();

                            IOperator curOper = OperatorHelper.CreateOperator(szTopMost);
                            arrExpr.Add(curOper);
                            szExprInPostFix += szTopMost;
                        }

                        // push the operator on to the stack
                        mystkOper.Push(szOper);
                    }
                }
            }

            // Ok we've parsed the input string, pop any operators 
            // off of the stack and add them to the arrExpr ArrayList.
            while (mystkOper.Count != 0)
            {
                // A "(" still on the stack had no closing brace.
                string szOperatorValue = (string)mystkOper.Pop();
                if (szOperatorValue == "(")
                    throw new RPN_Exception("Unmatched braces");

                IOperator Operator = OperatorHelper.CreateOperator(szOperatorValue);
                arrExpr.Add(Operator);
                szExprInPostFix += szOperatorValue;

            }

            return arrExpr;
        }

        private string Convert2String(ArrayList arrExpr)
        {
            string szPostFix = "";
            foreach (object objExpr in arrExpr)
            {
                szPostFix += objExpr.ToString();
            }
            return szPostFix;
        }

        /// <summary>
        /// Evaluates postfix elements with a stack. A non-null htValues replaces each operand's
        /// value by name, and a missing key yields null.
        /// </summary>
        public object EvaluateRPN(ArrayList arrExpr, Type varType, Hashtable htValues)
        {
            // This method evaluates the reverse polish notation
            // compressed in the arraylist.
            Stack stkRPN = new Stack();

            // Loop through all the elements in the RPN
            foreach (object objExpr in arrExpr)
            {
                Operand op1 = null;
                Operand op2 = null;

                // if the item is an operand push it implicitly a get the value in it
                // and move to the next item.
                if (objExpr is IOperand)
                {
                    stkRPN.Push(objExpr);
                    continue;
                }

                // if the item is an operator then pop the last two operands
                // and apply the operator.
                if (objExpr is IOperator)
                {
                    // Pop the last two operands

                    op2 = (Operand)stkRPN.Pop();
                    if (htValues != null)
                        op2.Value = htValues[op2.Name];

                    op1 = (Operand)stkRPN.Pop();
                    if (htValues != null)
                        op1.Value = htValues[op1.Name];


                    // Eval the operator on the two operands
                    IOperand result = ((IOperator)objExpr).Eval(op1, op2);

                    // Save the result on stack.
                    stkRPN.Push(result);
                }
                else // unknown object type
                {
                    // Elements that are neither operand nor operator are ignored.
                    continue;
                }
            }

            // Only the top of the stack is returned, and any extra operands below it are dropped.
            // An empty expression makes Pop throw.
            IOperand finalResult = (IOperand)((Operand)stkRPN.Pop());
            return finalResult.Value;
        }

        public void Dispose()
        {
        }
    }
}
