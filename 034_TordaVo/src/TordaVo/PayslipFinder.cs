/*
 * Each subclass of the base finder supplies a regex and a check on each match. FindPayslip returns
 * the accepted matches with spaces and line breaks removed. GetTopPayslip tries the finders in a
 * fixed order and returns the first match of the first finder that finds any.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TordaVo.Core;

namespace TordaVo.Extractors
{
  public abstract class PayslipFinder
  {
    private readonly string digitreplacer = "((\\d +)|\\d)";
    private readonly string beginline = "(\\s|^|\\n\\r|\\n)";

    public abstract string PayslipRegex { get; }

    public abstract bool OnFindParts(Match paylsipMatch);

    public string[] FindPayslip(string input)
    {
      List<string> stringList = new List<string>();
      // Each \d in the pattern also allows trailing spaces, so \d{3} becomes ((\d +)|\d){3} and
      // matches "1 23". A match must start after whitespace or at the start of the input.
      foreach (Match match in new Regex(this.beginline + this.PayslipRegex.Replace("\\d", this.digitreplacer)).Matches(input))
      {
        if (this.OnFindParts(match))
          stringList.Add(match.Value.Replace(" ", "").Replace("\n\r", "").Replace("\n", ""));
      }
      return stringList.ToArray();
    }

    public static string GetTopPayslip(string input)
    {
      string[] esr27 = new ESR27Finder().FindPayslip(input);
      if (esr27.Length != 0)
        return esr27[0];
      string[] esr16 = new ESR16Finder().FindPayslip(input);
      if (esr16.Length != 0)
        return esr16[0];
      string[] esr15 = new ESR15Finder().FindPayslip(input);
      if (esr15.Length != 0)
        return esr15[0];
      string[] redPSBank = new RedPSBankFinder().FindPayslip(input);
      if (redPSBank.Length != 0)
        return redPSBank[0];
      string[] redESPost = new RedESPostFinder().FindPayslip(input);
      return redESPost.Length != 0 ? redESPost[0] : null;
    }
  }

  public class ESR15Finder : PayslipFinder
  {
    public override string PayslipRegex => "(<\\d{15}>\\s*){0,1}(?<reference>\\d{15})\\+\\s(?<rightmost>\\d{5})>";

    public override bool OnFindParts(Match paylsipMatch) => true;
  }
}
