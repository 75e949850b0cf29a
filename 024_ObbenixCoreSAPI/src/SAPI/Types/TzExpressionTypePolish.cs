using System;

namespace IxtaVik
{
	/// <summary>
	/// Интерфейс, описывающий арифметические операции над операндами
	///  Плюс, Минус, Умножить, Разделить, Остаток от деления
	/// </summary>
	public interface IArithmeticOperations
	{
		IOperand Plus(IOperand rhs);
		IOperand Minus(IOperand rhs);
		IOperand Multiply(IOperand rhs);
		IOperand Divide(IOperand rhs);
		IOperand Modulo(IOperand rhs);
	}

	[FlagsAttribute]
	public enum ExpressionTypePolish
	{
		ET_ARITHMETIC = 0x0001,
	}
}
