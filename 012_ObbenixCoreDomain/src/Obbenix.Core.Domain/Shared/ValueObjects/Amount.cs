/*
 * Wraps a decimal in a value type that is created only through a factory.
 */
namespace Obbenix.Core.Domain.Shared.ValueObjects
{
	public class Amount : ValueObject
	{
		public decimal Value { get; }
		private Amount(decimal amount)
		{
			Value = amount;
		}

		/// <summary>
		/// This is the only way to create one; it accepts any decimal, including zero or negative
		/// values, without checking.
		/// </summary>
		public static Amount Of(decimal amount)
		{
			return new Amount(amount);
		}

	}
}
