/*
 * Matches 27 reference digits, '+', optional whitespace, then 9 digits and '>', accepting a match
 * only when both digit groups pass PayslipHelper.CheckString.
 */
using System.Text.RegularExpressions;
using TordaVo.Core;

namespace TordaVo.Extractors
{
  public class RedPSBankFinder : PayslipFinder
  {
    public override string PayslipRegex => "(?<reference>\\d{27})\\+\\s*(?<rightmost>\\d{9})>";

    public override bool OnFindParts(Match paylsipMatch) => PayslipHelper.CheckString(paylsipMatch.Groups["reference"].Value.Replace(" ", "")) && PayslipHelper.CheckString(paylsipMatch.Groups["rightmost"].Value.Replace(" ", ""));
  }
}
