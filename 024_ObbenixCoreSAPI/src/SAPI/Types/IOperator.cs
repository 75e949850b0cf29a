/*
 * Defines a binary operator that combines two operands into one result.
 */
namespace IxtaVik
{
	public interface IOperator
	{
		IOperand Eval(IOperand lhs, IOperand rhs);
	}
}
