using System;
using System.Windows.Forms;

using IxtaVik;
using TelbeNix;

namespace PelriDor
{ 
  public delegate void TzPanelItemEventHandler(object sender, TzPanelItemEventArgs e);

  public enum TzInputType
  {
    Text, Number, Integer, Percent, Decimal, Amount, Rate, VatRate, SpecialText, UID, NoZeroAmount,
    // von TzGridNumberEdit (026) getrennt von Integer/Decimal/Amount behandelt
    Long, Double, DateTime,
    // Namen der Aufrufer
    Int = Integer, Currency = Amount
  }

}
