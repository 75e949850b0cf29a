/*
 * Lets a calculator action pull a number from an account. The user picks a row from an account
 * picker that shows only one value column. The action keeps the chosen account code and puts that
 * column's amount into the calculator state, then commits at once. The three subclasses each bind
 * one column name and a localized symbol, which prefixes the code in the action's display text.
 */
using System.Collections.Generic;
using DradaVel;
using IxtaVik;

namespace PelvaTor
{
    public abstract class CalculatorAccountAction : TzCalculatorActionAttribute
    {
        private string m_code = string.Empty;
        private string m_columnName = string.Empty;

        private CalcAccountButtonEdit m_accButtonEdit = new CalcAccountButtonEdit();

        public CalculatorAccountAction(int actionNameID, string actionName, string columnName)
            : base(null, false, false)
        {
            this.ActionName = actionName;
            this.ActionNameID = actionNameID;

            m_columnName = columnName;

            m_accButtonEdit = new CalcAccountButtonEdit();

            // Only the column named by columnName is kept visible by removing the other two; a
            // name outside these three removes nothing.
            if (columnName == "balance")
            {
                m_accButtonEdit.Columns.Remove("prevBalance");
                m_accButtonEdit.Columns.Remove("budget");
            }
            else if (columnName == "prevBalance")
            {
                m_accButtonEdit.Columns.Remove("balance");
                m_accButtonEdit.Columns.Remove("budget");
            }
            else if (columnName == "budget")
            {
                m_accButtonEdit.Columns.Remove("balance");
                m_accButtonEdit.Columns.Remove("prevBalance");
            }
        }

        public override void OnBeginAction(TzCalculatorState state)
        {
            bool ok = false;
            // The picker opens only if its data refreshes successfully; otherwise the failure
            // branch below runs.
            if (m_accButtonEdit.RefreshDataTable())
            {
                m_accButtonEdit.PerformClick();

                if (m_accButtonEdit.SelectedRow != null)
                {
                    m_code = (string)m_accButtonEdit.SelectedRow["code"];
                    // Formatting with "0.##" and parsing back rounds to at most two decimals, e.g.
                    // 12.345 becomes 12.35 and 7.50 becomes 7.5.
                    state.CurrentValue = decimal.Parse(((decimal)m_accButtonEdit.SelectedRow[m_columnName]).ToString("0.##"));

                    ok = true;
                }
            }

            // A failed refresh or a closed picker with no row selected clears the code and sets
            // the value to 0, so the display text becomes Symbol followed by "()".
            if (!ok)
            {
                m_code = string.Empty;
                state.CurrentValue = 0;
            }

            // The action commits right after the pick, so OnCommitAction has nothing left to do.
            CommitAction(state);
        }

        public override void OnCommitAction(TzCalculatorState state)
        {
        }

        public override string OnGetString()
        {
            // With the balance action and code C, this yields the localized balance symbol
            // followed by "(C)".
            return Symbol + string.Format("({0})", m_code);
        }
    }

    public class CalculatorAccountBalanceAction : CalculatorAccountAction
    {
        public CalculatorAccountBalanceAction()
            : base(299602, "Account Balance", "balance")
        {
        }

        public override string Symbol
        {
            get
            {
                return TzLocalization.CreateText(101211, "Balance");
            }
        }
    }

    public class CalculatorAccountPrevBalanceAction : CalculatorAccountAction
    {
        public CalculatorAccountPrevBalanceAction()
            : base(299603, "Previous Balance", "prevBalance")
        {
        }

        public override string Symbol
        {
            get
            {
                return TzLocalization.CreateText(101212, "Prev.Balance");
            }
        }
    }

    public class CalculatorAccountBudgetAction : CalculatorAccountAction
    {
        public CalculatorAccountBudgetAction()
            : base(299604, "Account Budget", "budget")
        {
        }

        public override string Symbol
        {
            get
            {
                return TzLocalization.CreateText(101213, "Budget");
            }
        }
    }
}
