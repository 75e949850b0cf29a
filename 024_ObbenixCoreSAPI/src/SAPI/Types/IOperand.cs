namespace IxtaVik
{
	/// <summary>
	/// Operand eines Ausdrucks (Zahl, Variable oder Methode)
	/// </summary>
	public interface IOperand
	{
		string Name { get; }
		object Value { get; set; }
	}
}
