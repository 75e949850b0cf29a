using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using PelriDor;
using Xunit;

namespace Obbenix.Tests.PelriDor
{
	public class TzTextBoxTests
	{
		private static T InSwissCulture<T>(Func<T> action)
		{
			CultureInfo old = Thread.CurrentThread.CurrentCulture;
			CultureInfo culture = (CultureInfo)CultureInfo.GetCultureInfo("de-CH").Clone();
			culture.NumberFormat.NumberGroupSeparator = "’";
			culture.NumberFormat.NumberDecimalSeparator = ".";
			Thread.CurrentThread.CurrentCulture = culture;
			try { return action(); }
			finally { Thread.CurrentThread.CurrentCulture = old; }
		}

		[Theory]
		[InlineData(TzInputType.Amount, "1234.5", "1’234.50")]
		[InlineData(TzInputType.Integer, "42.9", "42")]
		[InlineData(TzInputType.VatRate, "7.7", "7.7000")]
		[InlineData(TzInputType.Rate, "1.250", "1.25")]
		public void FormatsTheValueByInputTypeAndReadsItBack(TzInputType type, string value, string text)
		{
			InSwissCulture(() =>
			{
				using (TzTextBox box = new TzTextBox { InputType = type })
				{
					box.DecimalValue = decimal.Parse(value, CultureInfo.InvariantCulture);
					Assert.Equal(text, box.Text);
					Assert.Equal(decimal.Parse(text.Replace("’", ""), CultureInfo.InvariantCulture), box.DecimalValue);
				}
				return 0;
			});
		}

		[Fact]
		public void ReadsZeroFromTextThatIsNoNumber()
		{
			using (TzTextBox box = new TzTextBox { InputType = TzInputType.Amount, Text = "abc" })
			{
				Assert.Equal(0m, box.DecimalValue);
				Assert.Equal(0, box.IntValue);
			}
		}

		[Theory]
		[InlineData(1, "100", "1.1", "110.00")]
		[InlineData(100, "1000", "0.75", "7.50")]
		public void CurrencyCalculatorComputesTheAmountFromForeignAmountRateAndUnit(int unit, string fcAmount, string rate, string amount)
		{
			string result = InSwissCulture(() =>
			{
				using (CurrencyUnitControl unitField = new CurrencyUnitControl { Unit = unit })
				using (TzTextBox amountField = new TzTextBox { InputType = TzInputType.Amount })
				using (TzTextBox fcField = new TzTextBox { InputType = TzInputType.Amount })
				using (TzTextBox rateField = new TzTextBox { InputType = TzInputType.Rate })
				using (CheckBox rateLock = new CheckBox { Checked = true })
				using (CurrencyCalculator calculator = new CurrencyCalculator())
				{
					calculator.Setup(unitField, amountField, fcField, rateField, rateLock, true);
					calculator.Bind();
					rateField.Text = rate;
					fcField.Text = fcAmount;
					return amountField.Text;
				}
			});
			Assert.Equal(amount, result);
		}
	}
}
