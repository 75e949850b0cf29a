/*
 * Recognises a payslip code line and accepts a match only when its reference and rightmost digits
 * both pass PayslipHelper.CheckString.
 */
using System.Text.RegularExpressions;
using TordaVo.Core;

namespace TordaVo.Extractors
{
  public class ESR27Finder : PayslipFinder
  {
    /// <summary>
    /// The expected shape is 13 or 3 digits, '&gt;', 27 digits, '+', 9 digits, '&gt;', with
    /// optional whitespace after the first '&gt;' and after '+'.
    /// </summary>
    public override string PayslipRegex => "(?<leftmost>\\d{13}|\\d{3})>\\s*(?<reference>\\d{27})\\+\\s*(?<rightmost>\\d{9})>";

    public override bool OnFindParts(Match paylsipMatch) => PayslipHelper.CheckString(paylsipMatch.Groups["reference"].Value.Replace(" ", "")) && PayslipHelper.CheckString(paylsipMatch.Groups["rightmost"].Value.Replace(" ", ""));
  }
}
