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
      foreach (Match match in new Regex(this.beginline + this.PayslipRegex.Replace("\\d", this.digitreplacer)).Matches(input))
      {
        if (this.OnFindParts(match))
          stringList.Add(match.Value.Replace(" ", "").Replace("\n\r", "").Replace("\n", ""));
      }
      return stringList.ToArray();
    }

    public static string GetTopPayslip(string input)
    {
      string[] strArray1 = new ESR27Finder().FindPayslip(input);
      if (strArray1.Length != 0)
        return strArray1[0];
      string[] payslip = new ESR16Finder().FindPayslip(input);
      if (payslip.Length != 0)
        return payslip[0];
      string[] strArray2 = new ESR15Finder().FindPayslip(input);
      if (strArray2.Length != 0)
        return strArray2[0];
      string[] array = new RedPSBankFinder().FindPayslip(input);
      if (array.Length != 0)
        return array[0];
      string[] strArray3 = new RedESPostFinder().FindPayslip(input);
      return strArray3.Length != 0 ? strArray3[0] : null;
    }
  }

  public class ESR15Finder : PayslipFinder
  {
    public override string PayslipRegex => "(<\\d{15}>\\s*){0,1}(?<reference>\\d{15})\\+\\s(?<rightmost>\\d{5})>";

    public override bool OnFindParts(Match paylsipMatch) => true;
  }
}
