/*
 * Declares the event delegate for panel items and the TzInputType enum, which lists the input
 * kinds a field can have plus many alias names that map onto them. Aliases reuse existing values,
 * so a lookup by any caller's name resolves to one of fifteen base kinds.
 */
using System;
using System.Windows.Forms;

using IxtaVik;
using TelbeNix;

namespace PelriDor
{ 
  public delegate void TzPanelItemEventHandler(object sender, TzPanelItemEventArgs e);

  public enum TzInputType
  {
    /// <summary>
    /// Base members are numbered implicitly from Text = 0 up to Automatic = 14, for example Amount
    /// = 5 and UID = 9; inserting a member before Automatic would renumber every member after it.
    /// </summary>
    Text, Number, Integer, Percent, Decimal, Amount, Rate, VatRate, SpecialText, UID, NoZeroAmount,
    // von TzGridNumberEdit (026) getrennt von Integer/Decimal/Amount behandelt
    Long, Double, DateTime,
    // Feld, das die Maske selbst füllt (keine Eingabe des Benutzers; die Buchungsvorlagen warten darauf nicht)
    Automatic,
    // Namen der Aufrufer
    Int = Integer, Currency = Amount,
    /// <summary>
    /// Case variants such as Money, MONEY and money are separate names, so a case-sensitive
    /// Enum.Parse finds each one; all of them yield 5, and ToString of 5 may return any name that
    /// shares it.
    /// </summary>
    Money = Amount, MONEY = Amount, money = Amount, MONEYBC = Amount, InputCurrency = Amount, currency = Amount, itCurrency = Amount,
    TZC_CURRENCY = Amount, TZC_SECONDARY_CURRENCY = Amount, CurrencyAmount = Amount, GrossAmount = Amount, AmountVariable = Amount,
    AmountTransactionCurrency = Amount, AmountPositive = Amount, Balance = Amount, Price = Amount, itPrice = Amount, Calculator = Amount,
    Numeric = Decimal, numeric = Decimal, SignedDecimal = Decimal, decimal_nosign = Decimal, DecimalNumber = Decimal, DecimalRounded = Decimal,
    Decimal2 = Decimal, Decimals = Decimal, DecimalUnbounded = Decimal, DecimalRel = Decimal, DecimalOnly = Decimal, DecimalKeyNegative = Decimal,
    Decimal6 = Decimal, SixDecimal = Decimal, Real = Decimal, RealNum = Decimal, zSignedDecFixed = Decimal, EdiDecimal = Decimal, Quota = Decimal,
    Nonnegative = Decimal, numberNonNegative = Decimal, numericPositiveOnly = Decimal, Float = Double, INPUT_TYPE_DOUBLE1 = Double,
    InputTypeInteger = Integer, PositiveInteger = Integer, INTEGER = Integer, integer = Integer, IntegerValue = Integer, INPUT_TYPE_INT = Integer,
    TZC_INTEGER = Integer, TYPE_INT = Integer, Integers = Integer, IntegerPositive = Integer, itINT = Integer, Int64 = Long, itINT64 = Long,
    Numbers = Number, zNumbers = Number,
    rate = Rate, ExchangeRate = Rate, ExchangeRate6 = Rate, ExRate = Rate, Ex = Rate, PaymentRate = Rate, NumberRate = Rate,
    VATRate = VatRate, VAT = VatRate, VATPercent = Percent, tinPercent = Percent,
    String = Text, AlphaNum = Text, AlphaNumeric = Text, EdiFull = Text, tinValidate = UID
  }

}
